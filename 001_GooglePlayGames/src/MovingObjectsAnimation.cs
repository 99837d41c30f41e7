/*
 * Streams pooled copies of objectSample along a quadratic Bezier from startPoint through
 * middlePoint to endPoint. Play fixes the curve and starts a spawn timer with random delays from
 * the Interval. Update moves each live object and drops deactivated ones. Stop, also called from
 * OnHide, removes the spawn timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingObjectsAnimation : MonoBehaviour
{
    class MovableObject
    {
        public GameObject targetObject;
        public float lifeTime;
        public bool ended;
        float timeLived;

        public void Init()
        {
            timeLived = 0;
        }

        public void Move(QuadBez bezier, float deltaTime)
        {
            timeLived += deltaTime;

            if (timeLived > lifeTime)
            {
                ended = true;
                targetObject.SetActive(false);
                SceneResources.Push(targetObject);
            }

            // Squaring f makes motion start slow and speed up. With lifeTime 0.1 and 0.05 s lived,
            // f is 0.5 and the curve parameter is 0.25.
            float f = timeLived/lifeTime;
            var pos = bezier.Interp(f*f);
            targetObject.transform.position = pos;
        }
    }

    List<MovableObject> objects = new List<MovableObject>();
    public Transform startPoint;
    public Transform endPoint;
    public Transform middlePoint;
    public Interval objectSpawn;
    public GameObject objectSample;
    public float lifetime = 0.1f;
    QuadBez bezier;
    Timer spawnTimer;

    public void Play()
    {
        // Uses the points' positions at the moment Play runs, so later moves of those transforms
        // don't change the curve.
        bezier = new QuadBez(startPoint.position, middlePoint.position, endPoint.position);
        spawnTimer = Timer.Create(objectSpawn.random, false);
        spawnTimer.onTimeUp += HandleonTimeUp;
        SpawnNew();
    }

    void HandleonTimeUp(Timer obj)
    {
        SpawnNew();
        // Each spawn picks a fresh random delay for the next one.
        obj.SetTime(objectSpawn.random);
    }

    public void Stop()
    {
        if (spawnTimer)
        {
            spawnTimer.Remove();
        }
    }

    void Update()
    {
        var t = Time.deltaTime;
        foreach (var o in objects)
        {
            o.Move(bezier, t);
        }

        // Objects that ended were deactivated in Move. They are removed after the loop, since
        // removing during foreach would break the enumeration.
        objects.RemoveAll(e => !e.targetObject.activeSelf);
    }

    void OnHide()
    {
        Stop();
    }

    void SpawnNew()
    {
        var o = SceneResources.Pop(objectSample, bezier.Interp(0), Quaternion.identity);
        var obj = new MovableObject() {targetObject = o, lifeTime = lifetime};
        obj.Init();
        objects.Add(obj);
        o.SetActive(true);
    }
}
