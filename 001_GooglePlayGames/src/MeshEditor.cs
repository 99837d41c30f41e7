using UnityEngine;

/// <summary>
/// Mesh helper: the alpha of its vertex colours, carried by the renderer's material.
/// </summary>
public class MeshEditor : MonoBehaviour
{
    [SerializeField] float opacity = 1f;

    public float alpha
    {
        get { return opacity; }
        set
        {
            opacity = value;
            if (renderer && renderer.sharedMaterial != null)
            {
                Color c = renderer.material.color;
                c.a = value;
                renderer.material.color = c;
            }
        }
    }
}
