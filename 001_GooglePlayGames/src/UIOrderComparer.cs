/*
 * Sorts UIEventListener items ascending by order, returning -1, 0 or 1, with equal orders tied.
 */
using System.Collections.Generic;

public class UIOrderComparer : Comparer<UIEventListener> 
{
	public UIOrderComparer() 
	{
	}
	
	public override int Compare(UIEventListener a, UIEventListener b)
	{
		int aOrder = a.order;
		int bOrder = b.order;
		return (aOrder != bOrder) ? ((aOrder >= bOrder) ? 1 : -1) : 0;
	}
}
