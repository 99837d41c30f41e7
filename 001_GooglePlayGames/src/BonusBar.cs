/*
 * Shows one buff in a UI bar. SetBuff binds a Buff, or clears the bar when given null, and sets
 * the icon, count and visibility once. Update then copies the buff's progress every frame, and
 * swaps the progress bar for the cooldown view once the buff reports a cooldown.
 */
using UnityEngine;

public class BonusBar : MonoBehaviour
{
    public UIElement view;
    public UIView icon;
    public UIProgressBar progressBar;
    public UIText count;
    public UIView cooldown;

    Buff targetBuff;

    public void SetBuff(Buff buff)
    {
        targetBuff = buff;
        if (targetBuff)
        {
            progressBar.gameObject.SetActive(true);
            cooldown.gameObject.SetActive(false);
            icon.renderer.material.mainTexture = buff.progressBarIcon;
            // A negative count hides the label. For example, -1 shows nothing, while 0 still shows
            // "0".
            if (targetBuff.count >= 0)
            {
                count.gameObject.SetActive(true);
                count.text = targetBuff.count.ToString();
            }
            else
            {
                count.gameObject.SetActive(false);
            }
            view.show = true;
            progressBar.progress = buff.progress;
        }
        else
        {
            view.show = false;
            // Resets the progress bar and cooldown pair even when hiding, so a later SetBuff on
            // this bar starts in progress mode.
            progressBar.gameObject.SetActive(true);
            cooldown.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (targetBuff)
        {
            progressBar.progress = targetBuff.progress;

            // Update only switches into cooldown mode. Only SetBuff switches back.
            if (targetBuff.isOnCooldown)
            {
                if (progressBar.gameObject.activeSelf)
                {
                    progressBar.gameObject.SetActive(false);
                }
                if (!cooldown.gameObject.activeSelf)
                    cooldown.gameObject.SetActive(true);
            }
        }
    }
}
