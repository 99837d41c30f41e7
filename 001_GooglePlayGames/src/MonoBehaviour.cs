/*
 * A same-named subclass of UnityEngine.MonoBehaviour that gives the game's components properties
 * which read and write their transform.
 */
using UnityEngine;

/// <summary>
/// Base of every game component: shortcuts to the transform's pose.
/// </summary>
public class MonoBehaviour : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// World-space pose; setting it moves the transform, so its children follow.
    /// </summary>
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public Vector3 localScale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    /// <summary>
    /// Read-only world axes of the transform, each of unit length.
    /// </summary>
    public Vector3 up
    {
        get { return transform.up; }
    }

    public Vector3 forward
    {
        get { return transform.forward; }
    }

    public Vector3 right
    {
        get { return transform.right; }
    }
}
