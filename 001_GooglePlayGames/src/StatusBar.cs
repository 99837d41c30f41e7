/*
 * In-run HUD. On a timer it shows the coins and distance, and each physics step it shows the
 * multiplier. The multiplier label pulses while the multiplier is above 1. Hero birth and death
 * switch the component on and off, which starts and stops FixedUpdate.
 */
using UnityEngine;

public class StatusBar : UIController {

	public UIText distanceLabel;
	public UIText coinlabel;
	public UIText multiplyer;

	public PlayerStatistics statistics;

	private Timer multiplyerTimer;

	public float timer = 0.2f;
	public float alphaTime = 0.5f;

	void Start() {
		Hero hero = Hero.Find ();
		hero.onBorn += OnHeroBorn;
		hero.onDie += OnHeroDie;
		Timer.Create (timer, false).onTimeUp += (Timer obj) => {
			coinlabel.text = statistics.coinsInRun.ToString();
			// The shown distance adds the score from coins and drops the fraction. For example,
			// 12.7 + 30 shows as 42.
			distanceLabel.text = ((int)(statistics.distanceInRun + statistics.scoreByCoins)).ToString();
		};

		multiplyerTimer = Timer.Create (alphaTime, false);
		multiplyerTimer.isPaused = true;
		multiplyerTimer.OnTick += (Timer arg1, float arg2) => {
			// PingPong keeps the value in 0 to 0.5, so alpha swings between 0.5 and 1.
			multiplyer.alpha = Mathf.PingPong (multiplyerTimer.rate, 0.5f) + 0.5f;
		};
	}

	void OnHeroBorn(Hero hero) {
		enabled = true;
	}

	void OnHeroDie(Hero hero, int deathType) {
		enabled = false;
	}

	void FixedUpdate() {
		multiplyer.text = "x" + Finder.Find<PlayerStatistics> ().multiplyerValue.ToString ();
		// A multiplier of 1 or less pauses the pulse, and the next line restores full opacity.
		multiplyerTimer.isPaused = Finder.Find<PlayerStatistics> ().multiplyerValue <= 1;
		if (multiplyerTimer.isPaused)
			multiplyer.alpha = 1f;
	}
}
