/*
 * Forwards input to the starter as Break when isBreak is set, else as Speedup, only while enabled
 * and active.
 */
using UnityEngine;

public class BaseInput : MonoBehaviour
{
    public bool isBreak;

	public SpeedupStarter starter;

	public virtual void ProcessInput()
	{
		if (enabled && gameObject.activeSelf)
		{
		   if (isBreak)
		   {
		       starter.Break();
		   }
		   else
		   {
			   starter.Speedup(); 

		   }
		}
	}
}
