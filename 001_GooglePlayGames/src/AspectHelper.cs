using UnityEngine;

public class AspectHelper : MonoBehaviour 
{
	private float etalon = 2f / 3f; // Ideal aspect is 3:2
	public Camera targetCamera;

	void Awake () 
	{
		// Only narrow screens get a larger orthographic size; 9:16 gives a factor of about 1.185.
		if (targetCamera.aspect < 0.7) // 0.7 = 14:20 (Simple iPhone aspect). May be below if resolution is higher.
		{
			float currentCoin = (etalon) / targetCamera.aspect;
			if (targetCamera.isOrthoGraphic)
				targetCamera.orthographicSize *= currentCoin;
		}
		// Perspective cameras are scaled at every aspect, widening the view on narrow screens.
		if (!targetCamera.isOrthoGraphic)
		{
			float currentCoin = (etalon) / targetCamera.aspect;
			 targetCamera.fieldOfView *= currentCoin;
		}
	}
}
