/*
 * Shifts a material's texture offset while a buff is active. Awake resets the offset to
 * zeroOffset, then switches to activeOffset on BUFF_APPLY and back on BUFF_REMOVE.
 */
using UnityEngine;

public class MaterialColorChanger : MonoBehaviour
{
    public Material material;
    public Buff buff;
    public Vector2 zeroOffset = Vector2.zero;
    public Vector2 activeOffset = new Vector2(-0.25f, 0);


    void Awake()
    {
         material.mainTextureOffset = zeroOffset;
        EventDispatcher.RegisterEvent("BUFF_APPLY", this, (sender =>
        {
           
            // Matching compares runtime types, not instances, so any buff of the same class
            // triggers the change.
            if ((sender as Buff).GetType() == buff.GetType())
            {
                Apply();
            }
        }));
        EventDispatcher.RegisterEvent("BUFF_REMOVE", this, (sender =>
        {
            if ((sender as Buff).GetType() == buff.GetType())
            {
                Remove();
            }

        }));


    }
    public void Apply() { 
        material.mainTextureOffset =  activeOffset;
    }

    public void Remove() {
        material.mainTextureOffset = zeroOffset;
    }


}
