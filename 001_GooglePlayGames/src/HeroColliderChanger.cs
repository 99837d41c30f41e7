/*
 * Shrinks the hero's line collider to rollHeight whenever a hero state whose name is in rollStates
 * starts. Any other state restores normalHeight.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroColliderChanger : MonoBehaviour {

    public LineCollider lineCollider;
    public List<string> rollStates;
    public float rollHeight = 0.2f;
    public float normalHeight = 1.0f;
  
  
    // Use this for initialization
    void Start ()
    {
        HeroState.onStarted += HandleHeroStateonStarted;
    }

    void OnDestroy()
    {
        // onStarted is a static event, so the handler is removed on destroy to stop a destroyed
        // component from being called.
        HeroState.onStarted -= HandleHeroStateonStarted;
    }

    void HandleHeroStateonStarted(HeroState obj)
    {
        if (rollStates.Contains(obj.name)) 
            lineCollider.lineObjectData.height = rollHeight;
        else
            lineCollider.lineObjectData.height = normalHeight;
       
    }


    

}
