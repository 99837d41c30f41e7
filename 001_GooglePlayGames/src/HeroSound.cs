/*
 * Plays clips for hero events: jump clips by state name, a fall clip on an edge hit, a hit clip on
 * dying, a fail clip when dead, and a win clip only when a mission finishes successfully. Handlers
 * are added in OnEnable and removed in OnDisable, so clips play only while the component is
 * enabled.
 */
using UnityEngine;

public class HeroSound : MonoBehaviour {

	public SoundClipWrap faceFall;
	public SoundClipWrap faceJump, sheepJump;

	public SoundClipWrap win, fail, hit;

	void OnEnable(){
		Subscribe();
	}
	
	void OnDisable(){
		Unsubscribe();
	}

	void Subscribe(){
		HeroState.onStarted += HandleHeroStateOnStarted;
		MissionManager.Find().onMissionFinishResult += HandleMissionManagerOnMissionFinishResult;
		Hero.Find().onDie += HandleHeroOnDie;
		Hero.Find().onDead += HandleHeroOnDead;
		Hero.Find().onHitEx += HandleHeroOnHitEx;
	}

	void HandleHeroOnHitEx (Hero arg1, GameObject arg2, int arg3)
	{
		if(arg3 == (int)HeroDeathState.Types.FallFromEdge){
			faceFall.Play();
		}
	}

	void HandleHeroOnDead (Hero obj)
	{
		fail.Play();
	}

	void HandleHeroOnDie (Hero arg1, int arg2)
	{
		hit.Play();
	}

	void HandleMissionManagerOnMissionFinishResult (MissionManager arg1, bool arg2)
	{
		if(arg2){
			win.Play();
		}
	}

	void HandleHeroStateOnStarted (HeroState obj)
	{
		// Compares the started state's GameObject name, so renaming the FaceJump or SheepJump
		// states silences these clips.
		if(obj.name == "FaceJump"){
			faceJump.Play();
		}
		if(obj.name == "SheepJump"){
			sheepJump.Play();
		}
	}

	void Unsubscribe(){
		HeroState.onStarted -= HandleHeroStateOnStarted;
		// Find is called again here, so it must return the same instances as at subscribe time for
		// the handlers to be removed.
		MissionManager.Find().onMissionFinishResult -= HandleMissionManagerOnMissionFinishResult;
		Hero.Find().onDie -= HandleHeroOnDie;
		Hero.Find().onDead -= HandleHeroOnDead;
		Hero.Find().onHitEx -= HandleHeroOnHitEx;
	}
}
