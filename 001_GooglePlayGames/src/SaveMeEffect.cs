/*
 * Shows its effect when the hero is born again after dying. onDie arms a one-shot onBorn handler,
 * and an onDead event disarms it before any birth.
 */
using UnityEngine;

public class SaveMeEffect : MonoBehaviour
{
    public GameObject effect;

    void Start()
    {
        Hero.Find().onDie += HandleonDie;
        Hero.Find().onDead += HandleonDead;
    }

    void HandleonDead(Hero obj)
    {
        Hero.Find().onBorn -= HandleonBorn;
    }

    void HandleonDie(Hero arg1, int arg2)
    {
        Hero.Find().onBorn += HandleonBorn;
    }

    void HandleonBorn(Hero obj)
    {
        Hero.Find().onBorn -= HandleonBorn;
        effect.SetActive(true);
    }

    void Update()
    {
       
    }
}
