/*
 * Subscribes to the sibling UIButton's click event on start and plays the assigned sound on each
 * click, if one is set.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {
    public SoundClipWrap sound;

    private UIButton button;

    private void Start () {
        button = GetComponent<UIButton>();
        button.onClicked += (a) => {
            if (sound)
                sound.Play();
        };

    }

    private void Update () {

    }
}
