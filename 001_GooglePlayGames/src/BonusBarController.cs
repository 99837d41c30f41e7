/*
 * Keeps registered buffs in order and maps them onto a fixed array of bars. After each register or
 * unregister, bar i shows buff i.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusBarController : MonoBehaviour
{

    public BonusBar[] bars;
    List<Buff> buffs = new List<Buff>();

    public static BonusBarController Find()
    {
        return Finder.Find<BonusBarController>();
    }

    public void RegisterBuff(Buff buff)
    {
        buffs.Add(buff);
        UpdateBuffs();
    }

    public void UnregisterBuff(Buff buff)
    {
        buffs.Remove(buff);
        UpdateBuffs();
    }

    void UpdateBuffs()
    {
        // With 3 bars and 2 buffs, bars 0 and 1 show the buffs and bar 2 gets null. Buffs beyond
        // bars.Length get no bar.
        for (int i = 0; i < bars.Length; i++)
        {
            if (buffs.Count <= i)
            {
                bars[i].SetBuff(null);
            }
            else
            {
                bars[i].SetBuff(buffs[i]);

            }
        }

    }


}
