/*
 * While the buff is applied, CoinPhysicSolver.magnet is on and every COIN_PICK spawns a pooled
 * coin view where the picked coin was. Both the flag and the event handler are set up only on a
 * fresh apply.
 */
using UnityEngine;

public class MagnetBuff : Buff
{
    public float newRadius = 5;

    public GameObject magnetPrefab;
    public GameObject coinView;

    public float attractTime = 0.3f;

    private GameObject instance;

    public override void Apply(Hero hero)
    {
        // Registered on a fresh apply only; a repeat pickup restarts the timer, one during cooldown is ignored.
        if (!isApplied && !isOnCooldown)
        {
            CoinPhysicSolver.magnet = true;

            EventDispatcher.RegisterEvent("COIN_PICK",this,OnCoinPick);
        }

        base.Apply(hero);
    }

    void OnCoinPick(object sender)
    {
        Coin coin = sender as Coin;

        // By this point the coin has deactivated itself on pickup, so the pooled view takes its
        // place and rotation.
        GameObject attractorInstance = SceneResources.Pop(coinView, coin.position, coin.rotation);
        attractorInstance.SetActive(true);
    }


    public override void Remove()
    {
        base.Remove();

        // The flag and the handler are cleared after base.Remove, which starts the cooldown.
        CoinPhysicSolver.magnet = false;


        EventDispatcher.UnregisterEvent("COIN_PICK", this, OnCoinPick);
    }
}
