/*
 * Turns on its effect when BUFF_REMOVE fires for a buff whose name equals buffName, or for any
 * buff when buffName is empty.
 */
using UnityEngine;

public class BuffRemoveEffect : MonoBehaviour
{

    public GameObject effect;
    public string buffName;
  
    void Start()
    {
        EventDispatcher.RegisterEvent("BUFF_REMOVE", this, OnBuffRemove);
    }

    void OnBuffRemove(object sender)
    {
        if ((sender as Buff).name == buffName || string.IsNullOrEmpty(buffName)) {
            effect.SetActive(true);
        }
    }
}
