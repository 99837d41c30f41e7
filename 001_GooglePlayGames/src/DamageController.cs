/*
 * Routes obstacle collision damage to the hero found through Finder. A negative deathType is
 * reported as an obstacle touch carrying the passed damage, or zero while isInvinsible is set. Any
 * other type is passed through with defaultDamage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// When added to obstacle - allows specific damage by object collsion
/// </summary>
public class DamageController : MonoBehaviour
{
    [Serializable]
    public class BodyPartDamage
    {
        public GameObject[] bodyParts;
        public int deathType;
        public float damage = 1f;
    }

    public bool isInvinsible = false;
    public float defaultDamage = 1f;
    
    public List<BodyPartDamage> damageSetupList = new List<BodyPartDamage>();

    public static DamageController Find()
    {
        return Finder.Find<DamageController>();
    }
    
    public void DealDamage(GameObject hittingObject, GameObject objectHit, int deathType, int damage = 1)
    {
        if (deathType < 0)
            Hero.Find().DealDamage((int)HeroDeathState.Types.TouchObstacle, isInvinsible ? 0 : damage, hittingObject);
        else
            Hero.Find().DealDamage(deathType, defaultDamage, hittingObject);
    }
}
