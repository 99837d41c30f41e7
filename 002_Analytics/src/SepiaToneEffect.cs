/*
 * Unity image effect that copies each rendered frame through the material it inherits.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Blit draws source into destination with this material's shader.
		Graphics.Blit (source, destination, material);
	}
}
