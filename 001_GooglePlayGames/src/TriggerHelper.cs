/*
 * Tracks objects inside its trigger and, on disable, sends each an OnTriggerExit so none stays
 * recorded as inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerHelper : MonoBehaviour
{
	List<GameObject> enterers = new List<GameObject>();
	
	private void OnTriggerEnter(Collider other)
	{
		enterers.Add(other.gameObject);
	}
	
	private void OnTriggerExit(Collider other)
	{
		enterers.Remove(other.gameObject);
	}
	
	private void OnDisable()
	{
		while(enterers.Count > 0)
		{
			if(enterers[0])
			{
				enterers[0].SendMessage("OnTriggerExit", collider, SendMessageOptions.DontRequireReceiver);
				// This call removes enterers[0], which lets the while loop advance.
				OnTriggerExit(enterers[0].collider);
			}
			else
			{
				enterers.RemoveAt(0);
			}
		}
	}
}
