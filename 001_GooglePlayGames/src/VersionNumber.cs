/*
 * Writes version and build into the label once, at start, in a fixed format.
 */
using UnityEngine;

public class VersionNumber : MonoBehaviour
{

    public UIText label;

    public string version;
    public string build;

	// Use this for initialization
	void Start () {
        label.text = string.Format("Version {0} build {1}", version, build);
	}
}
