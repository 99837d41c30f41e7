/*
 * Tutorial step that eases time to a pause until the hero enters the state named stateName, then
 * resumes time and stops; a hero birth or reset also stops it, and every stop re-enables all swipe
 * moves.
 */
using UnityEngine;

public class StateTutorial : TutorialElement {

	public ActionPause pause;
	public string stateName;

	void Start(){
		if(Hero.Find()){
			Hero.Find().onBorn += (Hero obj) => {
				StopTutorial();
				};
			Hero.Find().onReset += (Hero obj) => {
				StopTutorial();
				};
		}
	}

	public override void PlayTutorial ()
	{
		base.PlayTutorial ();
		if(pause) pause.Pause();
		HeroState.onStarted += HandleonStarted;
	}

	void HandleonStarted (HeroState obj)
	{
		if(obj.name == stateName){
			if(pause) pause.Play();
			StopTutorial();
		}
	}

	public override void StopTutorial ()
	{
		HeroState.onStarted -= HandleonStarted;
		SwipeControl.move = MoveTypes.All;
		base.StopTutorial ();
	}
}
