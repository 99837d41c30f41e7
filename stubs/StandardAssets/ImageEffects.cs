// Stand-in for Unity Standard Assets' image effects (ImageEffectBase, MotionBlur): they keep their settings, nothing is drawn.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material
    {
        get
        {
            if (effectMaterial == null)
            {
                effectMaterial = new Material(shader);
            }
            return effectMaterial;
        }
    }
}

public class MotionBlur : ImageEffectBase
{
    public float blurAmount = 0.8f;
}
