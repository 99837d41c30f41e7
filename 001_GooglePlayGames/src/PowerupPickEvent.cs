/*
 * Counts picked items other than coins, and only while this object is active.
 */
using UnityEngine;

public class PowerupPickEvent : TaskEvent 
{
    void Start()
    {
        Item.onItemPicked += HandleItemonItemPicked;
    }

    void OnDestroy()
    {
        Item.onItemPicked -= HandleItemonItemPicked;
    }

    void HandleItemonItemPicked (Item obj)
    {      	
        if (!gameObject.activeSelf || obj is Coin)
        {
            return;
        }


        // Fires when there is no condition or the condition holds.
        if (!(condition && !condition.IsSaisfied()))
            OnEvent();
    }

}
