/*
 * Forwards every Item.onItemPicked notification, coins included, to OnEvent and detaches from it
 * on destroy.
 */
using UnityEngine;

public class ItemPickEvent: TaskEvent{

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
        OnEvent();
    }

}
