/*
 * Base brake that does nothing; with its factor of 0 the starter's bonus comes out as 0.
 */
using UnityEngine;

public class BreakBase : MonoBehaviour {
        
	public SpeedupStarter starter;
    
	public virtual void Break()
	{
	}

	public virtual void Reset()
	{
	}

	public virtual float GetBreakFactor()
	{
		return 0;
	}
}
