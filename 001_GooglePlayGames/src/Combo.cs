/*
 * Base combo hooks with empty bodies, for subclasses to override.
 */
using UnityEngine;

public class Combo : MonoBehaviour 
{
    public virtual void DoCombo(string info)
    {

    }

    public virtual void ResetCombo()
    {

    }
}
