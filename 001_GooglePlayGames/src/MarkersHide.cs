using UnityEngine;

/// <summary>
/// A face of the menu cube: its markers are drawn only while the face is turned toward the camera.
/// </summary>
public class MarkersHide : MonoBehaviour
{
    public Transform cameraTransform;

    public bool isShown { get; private set; }

    void Update()
    {
        isShown = Vector3.Dot(transform.up, (cameraTransform.position - position).normalized) > 0.5f;
        foreach (Renderer marker in GetComponentsInChildren<Renderer>())
        {
            marker.enabled = isShown;
        }
    }
}
