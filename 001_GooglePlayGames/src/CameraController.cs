using UnityEngine;

/// <summary>
/// The camera rig that follows the run.
/// </summary>
public class CameraController : MonoBehaviour
{
}
