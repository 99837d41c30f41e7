/*
 * In Awake, moves every ICopyableComponent on this object and its children onto this object: each
 * is added by type and filled through CopyTo, then all originals and this helper are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper that convert one gameobject's components to another.
/// </summary>
public class FoldGameObject : MonoBehaviour {
	void Awake ()
	{
	    // GetComponentsInChildren also returns this object's own components, so those are
	    // duplicated before the originals are removed.
	    var components = GetComponentsInChildren(typeof(ICopyableComponent));
	    foreach (var childComponent in components)
	    {
	        if (childComponent == null) continue;
	        ICopyableComponent component = childComponent as ICopyableComponent;
            
            var myComponent = gameObject.AddComponent(childComponent.GetType());
            component.CopyTo(myComponent);

	    }

	    foreach (var component in components)
	    {
	        Destroy(component);
	    }
	    Destroy(this);
	}

}
