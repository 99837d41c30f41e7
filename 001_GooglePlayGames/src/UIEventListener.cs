/*
 * Touch receiver: draw order, ray hit test, and accepting a touch.
 */
using UnityEngine;

public interface UIEventListener 
{
	int order{ get; }

    bool Contains(Ray ray);

    bool SetEvent(UITouch touch);
}
