/*
 * Counts events toward target and judges completion with the chosen comparison, while "{count}" in
 * the description shows how many events remain. Equals and Greater tasks complete as the counter
 * rises. A Less task starts complete and fails once the counter reaches target.
 */
using UnityEngine;

public class CountTask : Task {

	private const string COUNT_SYMBOL = "{count}";

    public int target;

	public int counter;

	public CompareFunc compare;

    public override void DoEvent()
    {
        counter++;

		bool prevValue = completed;

		completed = Compare();

		bool wasFailed = failed;

		// A task that was complete and no longer is, such as Less or an overshot Equals, stays
		// failed until Reset.
		if (prevValue && !completed)
		{
			failed = true;
		}

		description = descriptionReserve.Replace(COUNT_SYMBOL, GetCount());

		if (compare == CompareFunc.Greater)
		taskProgress = (float)counter/(target+1);
		else
		taskProgress = completed? 1:0;

		if (wasFailed != failed || (completed != prevValue && compare==CompareFunc.Greater))
		{
			StatusChanged();
		}

		base.DoEvent();
    }

	private void Awake()
	{
		descriptionReserve = string.Copy(description);
	}

	void OnEnable()
	{
		completed = Compare ();

		description = description.Replace (COUNT_SYMBOL, GetCount());
	}

	bool Compare()
	{

		bool result = false;
		switch (compare) 
		{
			case CompareFunc.Equals:
			result = target==counter;
			break;

			case CompareFunc.Greater:
			result = counter > target;
			break;

			case CompareFunc.Less:
			result=counter<target;
			break;
		}

		return result;
	}

	public override void Reset()
	{
		taskProgress = 0;

		base.Reset();
		counter = 0;

		completed = Compare ();

		failed = false;

		description = descriptionReserve.Replace (COUNT_SYMBOL, GetCount());
	}

	public override string ToString ()
	{
		return string.Format ("[CountTask] {0}: {1}", description, counter);
	}

	string GetCount()
	{
		int offset = 0;

		switch (compare) 
		{
		case CompareFunc.Equals:

			break;
		
		case CompareFunc.Greater:
			offset = 1;
			break;
		
		case CompareFunc.Less:
			offset = -1;
			break;
		}

		// Greater with target 4 and counter 2 gives (4+1)-2 = 3; a negative result shows as 0.
		var count = (target+offset)-counter;

		return count>=0?count.ToString():"0";
	}
}
