/*
 * Pool of progress bars in a container whose visibility is its GameObject's active state.
 * AllocateBarIndex shows the first hidden bar and returns its index, callers set icon and progress
 * by that index, and FreeBarIndex hides the bar again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBarController : UIContainer
{
	public List<UILinearProgressBar> bars;
	public List<UIView> barIcons;

	public override bool show
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	public static UIBarController Find()
	{
		return Finder.Find<UIBarController>();
	}

	void Awake()
	{
		Find();
		show = false;
	}

	public int AllocateBarIndex()
	{
		var index = bars.FindIndex(each=>!each.show);
		// Returns -1 when every bar is shown; FreeBarIndex ignores negative indices, so the result
		// can be passed straight back.
		if(index < 0)
		{
			return index;
		}
		bars[index].show = true;
		return index;
	}

	public void SetTexture(int index, Texture newTexture)
	{
		barIcons[index].texture = newTexture;
	}

	public void SetProgress(int index, float value)
	{
		bars[index].progress = value;
	}

	public void FreeBarIndex(int index)
	{
		if(index < 0)
		{
			return;
		}
		bars[index].show = false;
	}
}
