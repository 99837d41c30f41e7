using System.Collections.Generic;

public class UIOrderComparer : Comparer<UIEventListener> 
{
	public UIOrderComparer() 
	{
	}
	
	/// <summary>
	/// Lower order sorts first; equal orders return 0.
	/// </summary>
	public override int Compare(UIEventListener a, UIEventListener b)
	{
		int num = a.order;
		int num2 = b.order;
		return (num != num2) ? ((num >= num2) ? 1 : -1) : 0;
	}
}
