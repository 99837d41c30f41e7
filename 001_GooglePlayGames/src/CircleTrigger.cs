/*
 * Sends OnDefaultTrigger once when the hero's view comes within radius of this object's position
 * plus the rotated shift. The test compares squared distances on each physics step.
 */
using UnityEngine;

public class CircleTrigger : MonoBehaviour {

    public float radius = 10;
    public Vector3 shift = Vector3.zero;
    private int ignoreIndex = 0;
    
    private Hero hero; 
    private bool entered = false;

    void Start () 
    {
        hero = Hero.Find();
    }

    void OnEnable()
    {
        // Records the first of the three axes whose up component exceeds 0.1.
        for (int i = 0; i < 3; i++ )
        {
            if (up[i] > 0.1f)
            {
                ignoreIndex = i;
                break;
            }
        }
    }
    
    private void FixedUpdate()
    {
        // While there is no hero, the lookup is retried each step, so the trigger waits instead of
        // failing.
        if (!hero) 
        {
            hero = Hero.Find();
			if (!hero) return;
        }

        Vector3 heroPos = hero.view.position;

        if ((heroPos - (position + rotation * this.shift)).sqrMagnitude <= radius * radius)
        {
            if (!entered)
            {
                entered = true;
               
                SendMessage("OnDefaultTrigger", hero.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }



    }

    /// <summary>
    /// Disabling re-arms the trigger for its next enable.
    /// </summary>
    void OnDisable()
    {
        entered = false;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position + rotation* shift, radius);
    }
}
