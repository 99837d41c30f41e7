/*
 * Turns on its effect when BUFF_APPLY fires for a buff whose name equals buffName, or for any buff
 * when buffName is empty.
 */
using UnityEngine;

public class BonusPickEffect : MonoBehaviour
{
    public GameObject effect;
    public string buffName;

    void Start()
    {
        EventDispatcher.RegisterEvent("BUFF_APPLY", this,OnBuffApply);
    }

    void OnBuffApply(object sender)
    {
        if ((sender as Buff).name == buffName|| string.IsNullOrEmpty(buffName))
        {
            effect.SetActive(true);
        }
    }
}
