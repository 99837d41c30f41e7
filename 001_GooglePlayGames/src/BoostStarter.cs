/*
 * Uses one boost from the shop item on each double tap that the swiper reports.
 */
using UnityEngine;

public class BoostStarter : MonoBehaviour
{
    public SwipeControl swiper;

    public ConsumableShopItem boostShopItem;

    // Use this for initialization
    void Start()
    {
        swiper.onDoubleTap += () => { boostShopItem.Use(1);};
    }
}
