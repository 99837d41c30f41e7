/*
 * On enable, takes the rotation GodsRaysData stores for its up vector. Its renderer is then hidden
 * when its forward is under 100 degrees from the parent's forward.
 */
using UnityEngine;

public class GodsRaysRotator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
 
    }

    void OnEnable()
    {
        if (GodsRaysData.Find())
        {
            transform.rotation = GodsRaysData.Find().GetRotataion(transform.up);
        }

        if (Vector3.Angle(transform.forward, transform.parent.forward) - 90 < 10)
        {
            renderer.enabled = false;
        }
        else
        {
            renderer.enabled = true;
        }

    }

    void FixedUpdate()
    {

    }
}
