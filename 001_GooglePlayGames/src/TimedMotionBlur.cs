using UnityEngine;

public class TimedMotionBlur : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.timeScale < 1
			&& Finder.Find<HeroStateController>().GetActiveState().name == "FaceJump")
        {
            Finder.Find<MotionBlur>().enabled = true;
            // Slower time gives stronger blur; timeScale 0.25 gives blur 0.75.
            Finder.Find<MotionBlur>().blurAmount = 1 - Time.timeScale;
        } else {
			Finder.Find<MotionBlur>().enabled = false;
		}
	}
}
