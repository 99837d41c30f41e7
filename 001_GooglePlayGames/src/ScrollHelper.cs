/*
 * Gives the renderers under this object clipped copies of their materials and keeps those copies
 * updated. Start groups renderers by shared material, skipping any tagged DontScroll. It then
 * makes one copy per distinct material with the given shader and assigns that copy to every
 * renderer in the group. Update then sets _Center and _Size on each copy while view is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollHelper : MonoBehaviour {
    public Shader shader;
    public UIElement view;
    public UITouchScroller scroller;
    public UILayer layer;
    private List<Material> materials = new List<Material>();

	void Start () {
	    var mats = new List<Material>();
	    var renderers = GetComponentsInChildren<Renderer>();
	    var texturePairs = new Dictionary<Material, List<Renderer>>();
	    foreach (var renderer in renderers)
	    {
	        if(renderer.tag == "DontScroll")continue;
	        // Grouping by sharedMaterial keeps shared materials shared: five renderers using two
	        // materials end up with two clipped copies.
	        if (!mats.Contains(renderer.sharedMaterial))
	        {
	            mats.Add(renderer.sharedMaterial);
                texturePairs.Add(renderer.sharedMaterial, new List<Renderer>());
	        }
            texturePairs[renderer.sharedMaterial].Add(renderer);
	    }
	    foreach (var material in mats)
	    {
	        // new Material copies the source's properties, so textures and colors carry over
	        // before the shader is swapped.
	        Material clipMaterial = new Material(material);
	        clipMaterial.shader = shader;
	        materials.Add(clipMaterial);
	        foreach (var renderer in texturePairs[material])
	        {
	            renderer.sharedMaterial = clipMaterial;
	        }
	    }
	}
	
	void Update () {
	    if (view.show)
	    {
	        for (int i = 0; i < materials.Count; i++)
	        {
	            materials[i].SetVector("_Center", transform.position);
	            if (scroller)
	            {
	                materials[i].SetVector("_Size", scroller.size);
	            }else if(layer)
	            {
	                materials[i].SetVector("_Size", layer.size);
	            }
	        }
            materials.RemoveAll(e => e == null);
	    }
	}
}
