/*
 * Places a pooled view of poolPrefab at this object's position and rotation while it is needed,
 * and returns it to SceneResources when it is not. poolInstance doubles as the visibility state,
 * and isActive is just whether it is set. Show and UpdateVisibility drive the view by a fixed
 * 70-unit distance from a camera. ShowView and HideView also record or drop the index of the
 * containing world block in HeroBasedCulling.shown. ActivateView instantiates a copy outside the
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceDependentObjectActivation : MonoBehaviour
{
    public Transform target;
    //----------------------- Visual Representation on scene ------
    public GameObject poolPrefab;
    public GameObject poolInstance;
    //--------------------
    public ObjectBounds objectBounds;
    private float distanceThreshold = 70;
    //---------------------------------
    public bool isActive
    {
        get { return poolInstance != null; }
    }
    //---------------------------------
    public Bounds bounds
    {
        get
        {
            // The ObjectBounds box is moved to this position, then grown to include its extents
            // corner after rotation.
            Bounds result = objectBounds.bounds;
            result.center += position;
            result.Encapsulate(result.center + rotation * result.extents);
            return result;
        }
    }
    //---------------------------------
    void TryShow()
    {
        // Returns early, so a view that is already shown is not replaced.
        if (poolInstance != null) return;
        poolInstance = SceneResources.Pop(poolPrefab, position, rotation);
        objectBounds = poolInstance.GetComponent<ObjectBounds>();
        poolInstance.SetActive(true);
    }
    //---------------------------------
    public void Show(bool show)
    {
        if (show)
        {
            TryShow();
        }
        else if (poolInstance)
        {
            // The instance goes back to the pool and the reference is dropped, so the next show
            // pops a fresh one.
            SceneResources.Push(poolInstance);
            poolInstance.SetActive(false);
            poolInstance = null;
        }
    }
    //---------------------------------
    public void UpdateVisibility(Vector3 cameraPosition)
    {
        Vector3 delta = position - cameraPosition;
        // Example: a delta of 60 units shows the view, while 70 or more hides it.
        bool show = delta.magnitude < distanceThreshold;
        Show(show);
    }

	public void ActivateView()
	{
		if (poolInstance == false)
		{
            poolInstance = Instantiate(poolPrefab, position, rotation, null);
            poolInstance.SetActive(true);
		}
	}

    public void ShowView()
    {
        if (poolInstance == false)
		{
            poolInstance = SceneResources.Pop(poolPrefab, position, rotation);
            // The index is added only when a new instance is popped, so repeated calls while shown
            // do not add it again.
            HeroBasedCulling.shown.Add(WorldEditor.Find().GetWorldBlockAtPoint(position).indexInWorld);
		}

        poolInstance.SetActive(true);
    }

    public void HideView()
    {
        if (poolInstance)
        {
            HeroBasedCulling.shown.Remove(WorldEditor.Find().GetWorldBlockAtPoint(position).indexInWorld);
            poolInstance.SetActive(false);
            SceneResources.Push(poolInstance);
            poolInstance = null;
        }
    }



    public void DeactivateView()
    {
		if (poolInstance)
		{
			poolInstance = null;
		}
    }
}
