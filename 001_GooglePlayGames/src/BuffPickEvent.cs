/*
 * Forwards each "ITEM_PICKED" dispatch whose payload is a Buff named buffName to OnEvent.
 */
using UnityEngine;

public class BuffPickEvent : TaskEvent 
{
	public string buffName = string.Empty;

    void Start()
    {
		EventDispatcher.RegisterEvent("ITEM_PICKED",this,HandleBuffOnApply);
    }

	void HandleBuffOnApply (object obj)
	{
			if (obj is Buff && (obj as Buff).name == buffName)
			{
				
				OnEvent ();
			}
		
	}
}
