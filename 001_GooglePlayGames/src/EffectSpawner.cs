/*
 * Draws one button per effect at double GUI scale. Pressing a button spawns that effect at this
 * transform and parents it here.
 */
using UnityEngine;

public class EffectSpawner : MonoBehaviour
{
    public Effect[] effects;
    
    void OnGUI()
    {
        GUI.matrix = Matrix4x4.Scale(Vector3.one*2f);
        GUILayout.BeginVertical("Box");
        foreach (var effect in effects)
        {
            if (GUILayout.Button(effect.name))
            {
                var e = effect.Instantialte(transform.position, transform.rotation);
                e.transform.parent = transform;
            }

        }
        GUILayout.EndVertical();
    }
}
