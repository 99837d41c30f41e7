/*
 * Builds the Finder registry from every Behaviour in the scene, then calls Initialize on each
 * component of this object.
 */
using UnityEngine;

public class Initializer : MonoBehaviour
{
    void Awake()
    {
		Finder.Init(FindObjectsOfType(typeof(Behaviour)) as Behaviour[]);
		SendMessage("Initialize");
    }
}
