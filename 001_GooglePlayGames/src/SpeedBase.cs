/*
 * Neutral speedup: starting it does nothing and the bonus stays 0.
 */
using UnityEngine;

public class SpeedBase : MonoBehaviour 
{

	public virtual void StartSpeedup()
	{ 

	}

	public virtual float GetSpeedBonus()
	{
		return 0;
	}

    public virtual void Reset()
    {
        
    }
}
