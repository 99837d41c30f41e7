/*
 * Places character views on a circle around this transform. Each SetTarget turns the transform
 * toward a chosen index, slerping there over time seconds.
 */
using UnityEngine;

public class CharacterRoulete : MonoBehaviour
{
    public Transform[] characterViews;
    public float radius = 2;
    public float angle;
    public float time = 1;
    public int currentIndex;
    Quaternion target;
    Quaternion current;
    float timer = 100;

    [ContextMenu("Generate")]
    void SetCircle()
    {
        // With 4 views, angle is 90, and view i sits radius units out at yaw 180 - 90*i.
        angle = 360.0f / characterViews.Length;
        for (int i = 0; i < characterViews.Length; i++)
        {
            characterViews[i].position = transform.position + Quaternion.Euler(Vector3.up * (-angle * i + 180)) * Vector3.forward * radius;
        }
    }


    [ContextMenu("Next")]
    public void Next()
    {
        currentIndex++;
        // Wraps around, so Next from the last index returns to 0.
        currentIndex %= characterViews.Length;
        SetTarget(currentIndex);
    }

    [ContextMenu("Previous")]
    public void Previous()
    {
        currentIndex--;
        if (currentIndex < 0)
        {
            currentIndex = characterViews.Length-1;
        }
        SetTarget(currentIndex);
    }

    public void SetTarget(int targetId)
    {
        timer = 0;
        current = transform.rotation;
        // The target yaw is angle*targetId. angle comes from SetCircle or the inspector.
        target = Quaternion.Euler(Vector3.up*(angle*targetId));
        currentIndex = targetId;
    }

    /// <summary>
    /// timer starts at 100, so nothing moves until SetTarget resets it to 0. The else-if branch
    /// runs only on the frame timer first passes time, snapping exactly onto target. After that,
    /// both branches are skipped.
    /// </summary>
    void Update()
    {
        if (timer < time)
        {
            var f = timer/time;
            transform.rotation = Quaternion.Slerp(current, target, f);
            timer += Time.deltaTime;
        }
        else if (timer - Time.deltaTime <= time)
        {
            transform.rotation = target;
            timer += Time.deltaTime;
        }
    }
}
