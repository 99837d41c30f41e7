/*
 * Animates a route drawn through the material's _Progress value and turns the cube menu toward a
 * target mission's face. SetRouteAnimations stores the target and resets the timer. Update then
 * applies any stored rotation once and fills the route over animationLength. At the end it shows
 * an effect at the next marker and opens MissionDetails half a second later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CubeMenuRouting : MonoBehaviour {

	[System.Serializable]
	public class RotationData{
		public int routeId;
		public int dir;
		public bool vertical;
		public Transform targetEdge;
		public Transform previousEdge;
	}

	[System.Serializable]
	public class RouteData{
		public float startCoords;
		public float endCoords;
	}

	public int debugValue = -1;
	int target = -1;


	[ContextMenu("Debug rotate")]
	void DebugRotate(){
		SetRouteAnimations(debugValue);
	}

	public Material routeMaterial;
	public MarkerContainer container;
	public RouteData[] routeParts;
	public RotationData[] rotations;
	public Effect effect;
	public float animationLength;
	public SwipeRotator rotator;
	public Camera cam;
	float timer = 0f;
	RotationData data;

	public Transform currentEdge;
	public Transform[] edges;

	/// <summary>
	/// Maps state onto the part's start and end coordinates; for example, start 0.2, end 0.4 and
	/// state 0.5 give 0.3. A state of 0 resets progress only for part 0.
	/// </summary>
	public void SetRouteState(int id, float state = 0){

		if(state > 0 && routeParts.Length > id)
		routeMaterial.SetFloat("_Progress", Mathf.Lerp(routeParts[id].startCoords, routeParts[id].endCoords, state));

		if(id == 0 && state == 0)
			routeMaterial.SetFloat("_Progress", 0);
	}

	public void SetRouteAnimations(int id){
		target = id;
		timer = 0;
		// A predefined rotation is applied later by Update; without one, the rotation goes
		// straight from currentEdge to edges[target].
		data = rotations.FirstOrDefault(e => e.routeId == id);
		if(data == null)
			CalculateRotationsFromTo(currentEdge, edges[target]);
	}

	public void RotateToTarget(RotationData data)
	{
		MarkersHide hider = this.GetComponentsInChildren<MarkersHide>().FirstOrDefault(e => e.isShown);

		CalculateRotationsFromTo(currentEdge, data);
	}

	void CalculateRotationsFromTo(Transform current, RotationData data){
		var t = data.targetEdge;
		// Faces up to 100 degrees apart are reached in one step. Others go through previousEdge
		// first, then reach targetEdge after one rotation time.
		if(Vector3.Angle(current.up, t.up) <= 100)
		{
			CalculateRotationsFromTo(current, t);
		}
		else{
			var dataVal = data;

			CalculateRotationsFromTo(current, dataVal.previousEdge);

			Timer.Create(rotator.rotationTime).onTimeUp += (obj) => {
				obj.Remove();
				CalculateRotationsFromTo(current, dataVal.targetEdge); 
			};
		}
	}

	void CalculateRotationsFromTo(Transform current, Transform target)
	{
		// Under 10 degrees the faces already match. Over 100 degrees they are opposite, so two
		// equal turns are queued one rotation time apart.
		if(Vector3.Angle(current.up, target.up) < 10)
		{
			Debug.Log("Skip");
			return;
		}

		if(Vector3.Angle(current.up, target.up) > 100)
		{
			rotator.SetRotation (1, false);
			Timer.Create(rotator.rotationTime).onTimeUp += (a) => {
				rotator.SetRotation(1, false);
			};
			return;
		}

		// The dot product picks the sign of a quarter turn, acting only when target.up lies within
		// 60 degrees of that axis.
		var f1 = Vector3.Dot(current.forward, target.up);

		if(Mathf.Abs(f1) > 0.5f){
			if(f1 > 0){
				rotator.SetRotation(1f, false);
			}
			else if (f1 < 0){
				rotator.SetRotation(-1f, false);
			}
		}

		var r1 = Vector3.Dot(current.right, target.up);

		if(Mathf.Abs(r1) > 0.5f){
			if(r1 > 0){
				rotator.SetRotation(-1f, true);
			}
			else if (r1 < 0){
				rotator.SetRotation(1f, true);
			}
		}
	}

	public void ForceUpdateRoute()
	{
		// Progress follows the last marker with a highscore: mission index 3 fills part 2, index 1
		// fills part 0, and index 0 resets it. With no such marker, the final part is filled.
		var marker = Finder.Find<MarkerContainer>().markers.LastOrDefault(e => e.mission.highscores >= 0);

		if(marker)
		{
			var id = MissionManager.Find().missions.IndexOf(marker.mission);

			if(id > 1){
				SetRouteState(id - 1, 1);
			}
			else if (id == 1){
				SetRouteState(0, 1);
			}
			else{
				SetRouteState(0, 0);
			}
		}
		else
		{
				SetRouteState(routeParts.Length - 1, 1);
		}
	}

	void OnEnable()
	{
		cam.renderingPath = RenderingPath.Forward;
		ForceUpdateRoute();
	}

	void OnDisable()
	{
		cam.renderingPath = RenderingPath.VertexLit;
	}

	void Update()
	{
		if(target >= 0 && target <= routeParts.Length){
			if(data != null){
				RotateToTarget(data);
				data = null;
			}
			SetRouteState(target, timer / animationLength);
			if(timer < animationLength){
				timer += Time.deltaTime;
			}
			else
			{
				SetRouteState(target, 1);
				ShowEffect(target + 1);
				target = -1;
				Timer.Create(0.5f).onTimeUp += (timer1) => {
					if(gameObject.activeSelf)
					UIStatesController.Find().Show("MissionDetails");
					timer1.Remove();
				};
			}
		}
	}

	void ShowEffect(int target)
	{
		var pos = container.markers[target].position;
		if(effect){
			effect.Instantialte(pos, Quaternion.identity);
		}
	}
}
