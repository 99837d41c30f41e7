/*
 * A trigger pickup. When something enters, it deactivates its own object, raises the static
 * onItemPicked event, then calls OnHeroPicked with the hero found in the scene, which subclasses
 * override for their effect.
 */
using System;
using UnityEngine;

public class Item : TriggerListener 
{

    public SchemeObject schemeObject;

    public static event Action<Item> onItemPicked = pickedItem => { };

    public override void OnEnter(Trigger trigger, GameObject enteringGameObject)
    {
        gameObject.SetActive(false);
        onItemPicked(this);

        OnHeroPicked(Hero.Find());

    }

    void OnDisable()
    {
    }

    public virtual void OnHeroPicked(Hero hero)
    {

    }
  
}
