/*
 * Source of UI events that listeners register with and unregister from.
 */
using UnityEngine;

public interface UIEventSource 
{
	#region Methods

    void AddListener(UIEventListener listener);
    void RemoveListener(UIEventListener listener);

	#endregion
}
