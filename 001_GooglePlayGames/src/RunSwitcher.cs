/*
 * Debug button that cycles the animator's RunType from 0 to runAnimCount - 1; with 3 it steps 1,
 * 2, 0.
 */
using UnityEngine;

public class RunSwitcher : MonoBehaviour {

    public Animator animator;
    int anim = 0;

    public int runAnimCount = 3;

    void OnGUI()
    {
        
        if (GUI.Button(new Rect(100, 100, 100, 100), "Next"))
        {
            anim++;
            anim %= runAnimCount;
            animator.SetFloat("RunType", anim);
        }
    }
}
