/*
 * Forwards a combo to its combo, first activating the next event and deactivating this one.
 */
using UnityEngine;

public class ComboEvent : MonoBehaviour 
{
    public Combo combo;

	public ComboEvent next;

    public void DoCombo(string info)
    {
		if(next)
		{
			next.gameObject.SetActive(true);
			gameObject.SetActive(false);
		}
		
        combo.DoCombo(info);
    }
}
