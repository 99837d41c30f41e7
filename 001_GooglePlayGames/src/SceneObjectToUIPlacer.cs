/*
 * Each frame, places this UI object over a target in the 3D scene. The target's viewport point
 * under objCam is cast through the UI camera, and the ray origin's x and y replace this object's
 * own, keeping its z. Without a target, view is hidden.
 */
using UnityEngine;

public class SceneObjectToUIPlacer : MonoBehaviour {

    public Transform target;
    

    public Camera objCam;
    public UIElement view;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if (target)
	    {
	        view.show = true;
	        Vector3 screenPos = objCam.WorldToViewportPoint(target.position);
	        Vector3 camPos = UIManager.current.camera.ViewportPointToRay(screenPos).origin;
	        Vector3 newPos = transform.position;
	        newPos.x = camPos.x;
            newPos.y = camPos.y;
	        transform.position = newPos;
	    }
	    else
	    {
	        view.show = false;
	    }
	}
}
