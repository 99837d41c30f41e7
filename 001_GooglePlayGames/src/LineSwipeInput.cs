using UnityEngine;

public class LineSwipeInput : InputState
{
	public event System.Action<int> onSwipe = (a) => { };

	public SoundClipWrap swipeSound;

	void TrySwitchLine(int direction)
	{
		Hero hero = Hero.Find();

		int newLine = hero.movement.line + direction;

		// The line is set whether or not it is valid. The sound (when set) and onSwipe fire only
		// when the new line is valid.
		hero.movement.line = newLine;
		if (LineMaskedMovementHelper.IsLineValid(newLine))
		{
            if (swipeSound) swipeSound.Play();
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
