using UnityEngine;

/// <summary>
/// Обновляет позицию камера за игроком. Испоользуется исключительно для отображения в меню.
/// </summary>
public class Chaser : MonoBehaviour
{
    /// <summary>
    /// Дистанция от игрока
    /// </summary>
    public float distanceToPlayer = 10f;

    private Transform target;

    public Chaser Instantiate(Hero hero, float distance)
    {
        // Takes an instance from the pool and sets it up; the prefab this is called on stays
        // untouched.
        var go = SceneResources.Pop(this.gameObject, Vector3.zero, Quaternion.identity);
        go.SetActive(true);

        var component = go.GetComponent<Chaser>();

        component.distanceToPlayer = distance;
        component.target = hero.transform;
        return component;
    }

    public void UpdateChaser(float deltaTime)
    {
        // Puts the camera behind the target along its facing at distanceToPlayer and gives it the
        // same rotation.
        transform.position = target.position - target.forward * distanceToPlayer;
        transform.rotation = target.rotation;
    }

    /// <summary>
    /// The object is deactivated before it goes back to the pool, so it is inactive when reused.
    /// </summary>
    public void Remove()
    {
        this.gameObject.SetActive(false);
        SceneResources.Push(this.gameObject);
    }
}
