/*
 * Tutorial step that enables the boost buff, eases time toward a pause and ends on the player's
 * double-tap; stopping removes the double-tap handler, resumes time and re-enables the SpeedCurve
 * component.
 */
using UnityEngine;

public class BoostTutorial : TutorialElement
{

		public ActionPause pause;
		public float back = 10; 
		public float time = 3;
		public BoostBuff boostBuff;
		Timer tutorialTimer;

		public override void PlayTutorial ()
		{
				BoostBuff.enableBuff = true;
				base.PlayTutorial ();
				if (pause)
						pause.Pause ();

				Finder.Find<SwipeControl> ().onDoubleTap += OnDoubleTap;

		}

		void OnDoubleTap ()
		{
				StopTutorial ();
		}

		public override void StopTutorial ()
		{
				Finder.Find<SwipeControl> ().onDoubleTap -= OnDoubleTap;

				if (pause)
						pause.Play ();

				base.StopTutorial ();
				Finder.Find<SpeedCurve> ().enabled = true;
		}
}
