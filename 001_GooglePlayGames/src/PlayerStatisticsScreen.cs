/*
 * Reloads the saved player data each time the screen appears and fills the best and last score and
 * coin labels from it.
 */
using UnityEngine;

public class PlayerStatisticsScreen : UIController {

	public UIText highscoreLabel;
	public UIText maxCoinsLabel;
	public UIText scoreLabel;
	public UIText coinsLabel;

	public override void ViewDidAppear ()
	{
		PlayerData.Load();
		highscoreLabel.text = PlayerData.highscore.ToString();
		maxCoinsLabel.text = PlayerData.coinsMax.ToString();
		scoreLabel.text = PlayerData.lastScore.ToString();
		coinsLabel.text = PlayerData.lastCoins.ToString();
	}
}
