/*
 * Pauses an optional action while the tutorial plays, then waits for a swipe in the chosen
 * direction to resume it and stop; a hero birth or reset also stops the tutorial.
 */
using UnityEngine;

public class SwipeTutorial : TutorialElement {
    public ActionPause pause;
    public int direction = 1;

    void Start() {
        Hero.Find().onBorn += (obj) => { StopTutorial(); };
        Hero.Find().onReset += (obj) => { StopTutorial(); };
    }

    public override void PlayTutorial() {
        base.PlayTutorial();
        if (pause) {
            pause.Pause();
        }
        Finder.Find<LineSwipeInput>().onSwipe += HandleOnSwipe;
    }

    void HandleOnSwipe (int obj) {
        // Only signs are compared: with direction 1, a swipe of 3 passes and -2 keeps waiting.
        if (Mathf.Sign(obj) == Mathf.Sign(direction)) {
            // Unsubscribe first so later swipes cannot resume the pause again.
            Finder.Find<LineSwipeInput>().onSwipe -= HandleOnSwipe;
            if (pause) {
                pause.Play();
            }
            StopTutorial();
        }
    }

    public override void StopTutorial()
    {
        base.StopTutorial ();
    }
}
