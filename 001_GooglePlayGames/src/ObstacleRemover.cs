/*
 * When allow is set, deactivates every Obstacle-tagged object within removeRadius of position that
 * has a SchemeObject. Hero.Resurect calls it before resurrection.
 */
using UnityEngine;

public class ObstacleRemover : MonoBehaviour 
{
	public bool allow;
	public float removeRadius = 4f;
	
	public void RemoveObstacles()
	{
		if(allow)
		{
			var obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
			foreach(var item in obstacles)
			{
				if(Vector3.Distance(position, item.transform.position) <= removeRadius)
				{
					var schemeObject = item.GetComponent<SchemeObject>();
					if(schemeObject)
					{
						schemeObject.gameObject.SetActive(false);
					}
				}
			}
		}	
	}
}
