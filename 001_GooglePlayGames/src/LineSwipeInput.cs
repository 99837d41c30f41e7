using UnityEngine;

public class LineSwipeInput : InputState
{
	public event System.Action<int> onSwipe = (a) => { };

	public SoundClipWrap swipeSound;

	void TrySwitchLine(int direction)
	{
		Hero hero = Hero.Find();

		int newLine = hero.movement.line + direction;

		// The line is set whether or not it is valid. The sound and onSwipe fire only when
		// swipeSound is set and the new line is valid.
		hero.movement.line = newLine;
		if (swipeSound && LineMaskedMovementHelper.IsLineValid(newLine))
		{
            swipeSound.Play();
			onSwipe(direction);
		}
	}

	void Start()
	{
		inputController.onLeftSwipe += () =>
		{
			TrySwitchLine(-1);
		};

		inputController.onRightSwipe += () =>
		{
			TrySwitchLine(1);
		};
	}
}
