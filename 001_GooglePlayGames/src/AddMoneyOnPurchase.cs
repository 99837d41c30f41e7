/*
 * Purchase calls Add on the linked currency, such as crediting coins.
 */
using UnityEngine;

public class AddMoneyOnPurchase : MonoBehaviour
{
	public Currency money;

	public void Purchase()
	{
		money.Add();
	}
}
