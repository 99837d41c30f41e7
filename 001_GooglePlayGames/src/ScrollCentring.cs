/*
 * While view is shown, writes this object's position as _Center into each listed material. _Size
 * comes from scroller if it is set, otherwise from layer; with neither, _Size keeps its last
 * value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollCentring : MonoBehaviour {
    public UIElement view;
    public UITouchScroller scroller;
    public UILayer layer;
    public List<Material> materials;


    void Update ()
    {
        if (view.show)
        {
            // Drops destroyed materials before this pass.
            materials.RemoveAll(e => e == null);
            for (int i = 0; i < materials.Count; i++)
            {
                materials[i].SetVector("_Center", transform.position);
                if (scroller)
                {
                    materials[i].SetVector("_Size", scroller.size);
                }
                else if(layer)
                {
                    materials[i].SetVector("_Size", layer.size);
                }
            }
        }
    }
}
