/*
 * Shows a row of item icons for a daily task, dimmed at alpha 0.5 until collected and full at 1.
 * SetupIcons clones templateView once per item, centred around the container, taking textures by
 * item name from itemViewPairs or using defaultTexture. Each collected item lights one matching
 * view and shows the row for showTime seconds, or the completed view once no dimmed view remains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDailyTaskMessage : UIContainer
{
	[Serializable]
	public class ItemViewPair : KVP<Item,Texture>
	{
	}

	public UIView templateView;
	public Texture defaultTexture;
	public UILayer taskCompletedView;

	[SerializeField]
	public List<ItemViewPair> itemViewPairs = new List<ItemViewPair>(); 
	public float showTime = 3;
	UIView[] itemViews;

	public override bool show
	{
		// Setting show from outside does nothing; only Show changes visibility, through base.show.
		set { }
	}

	Texture GetItemTexture(GameObject itemToShow)
	{
		ItemViewPair viewPair = itemViewPairs.FirstOrDefault(where => where.key.name == itemToShow.name);
		return viewPair != null ? viewPair.value : defaultTexture;
	}

	float GetViewAlpha(bool isViewCollected)
	{
		return isViewCollected ? 1f : 0.5f;
	}

	bool IsCompleted()
	{
		// With no views at all nothing is found, so it counts as completed.
		UIView uncollectedView = itemViews.FirstOrDefault(where => where.alpha != GetViewAlpha(true));
		return uncollectedView == null;
	}

	void SetCollectedState(GameObject item, bool isCollected)
	{
		Texture texture = GetItemTexture(item);
		// Marks only the first view with this texture not already in the target state, so
		// duplicate items fill one view per call; an item with no such view changes nothing.
		UIView collectedView = itemViews.FirstOrDefault(where => where.texture == texture && where.alpha != GetViewAlpha(isCollected));

		if (collectedView)
			collectedView.alpha = GetViewAlpha(isCollected);
	}

	Vector3 GetViewPosition(int viewIndex)
	{
		float width = templateView.size.x;
		int lastViewIndex = itemViews.Length - 1;
		float maxWidth = width * lastViewIndex;

		// Example: width 100 and 3 views give maxWidth 200, so positions -100, 0 and 100.
		return Vector3.right * (viewIndex * width - maxWidth * 0.5f);
	}

	public void SetupIcons(GameObject[] itemsToShow)
	{
		// Clones from an earlier setup are destroyed before the new ones are made.
		if (itemViews != null)
		{
			foreach (var itemView in itemViews)
				Destroy(itemView.gameObject);
		}

		itemViews = new UIView[itemsToShow.Length];
		for (int i = 0; i < itemsToShow.Length; ++i)
		{
			UIView viewCopy = templateView.Copy<UIView>();
			viewCopy.localPosition = GetViewPosition(i);
			viewCopy.texture = GetItemTexture(itemsToShow[i]);

			itemViews[i] = viewCopy;

			SetCollectedState(itemsToShow[i], false);
		}
	}

	public void SetItemAsCollected(GameObject collectedItem)
	{
		SetCollectedState(collectedItem, true);
		// Restarting the coroutine restarts the showTime countdown on each collected item.
		StopAllCoroutines();
		StartCoroutine(Show());
	}

	IEnumerator Show()
	{
		if (IsCompleted())
		{
			taskCompletedView.show = true;
		}
		else
		{
			base.show = true;
			// Hides the template itself, so only its clones are seen.
			templateView.show = false;
			taskCompletedView.show = false;
		}

		yield return new WaitForSeconds(showTime);

		base.show = false;
	}
}
