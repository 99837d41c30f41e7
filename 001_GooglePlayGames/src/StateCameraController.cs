/*
 * Eases a camera toward the view point of the active camera state. States form a stack of
 * owner–state pairs, and the last pair added is active. Awake pushes initialState, so it stays
 * active until something is added on top. Each physics step, the camera moves at about
 * maximumLinearSpeed units per second and turns at about maximumAngularSpeed degrees per second.
 * NormalState raises its view point with the view height while the legs are grounded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds a view point and speed limits; in the editor, the gizmo draws a frustum at the view point.
/// </summary>
public class CameraState : MonoBehaviour
{
    public Transform viewPoint;

    public float maximumLinearSpeed = 1f;
    public float maximumAngularSpeed = 1f;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan - new Color(0, 0, 0, 0.5f);
        Gizmos.matrix = Matrix4x4.TRS(viewPoint.position, viewPoint.rotation, Vector3.one);
        Gizmos.DrawFrustum(Vector3.zero, 60, 60, 0, 1.33f);
    }
}

public class NormalState : CameraState
{
    public LegCollider legs;
    public Transform view;
    public Vector3 preservedPos;
    public float allowedHeight = 1f;

    private void FixedUpdate()
    {
        // Above allowedHeight and while grounded, the view point rises along its up by the view's
        // height; otherwise it returns to preservedPos.
        if (view.localPosition.y > allowedHeight && legs.isGrounded)
        {
            viewPoint.localPosition = preservedPos + viewPoint.up * view.localPosition.y;
        }
        else
        {
            viewPoint.localPosition = preservedPos;
        }
    }
}

public class StateCameraController : MonoBehaviour
{
    public Transform cameraTransform;

    public CameraState initialState;

    public LegCollider legs;

    public Transform view;

    public List<KeyValuePair<GameObject, CameraState>> ownerToStateMap = new List<KeyValuePair<GameObject, CameraState>>();

    public static StateCameraController Find()
    {
        return Finder.Find<StateCameraController>();
    }

    public string stateID
    {
        // Both get and set act on initialState, not on the stack; setting an unknown name leaves
        // initialState null.
        get { return initialState ? initialState.name : string.Empty; }
        set { initialState = IDToState(value); }
    }

    public CameraState GetActiveState()
    {
        CameraState result = null;

        if (ownerToStateMap.Count > 0)
        {
            result = ownerToStateMap[ownerToStateMap.Count - 1].Value;
        }

        return result;
    }

    private CameraState IDToState( string stateID )
    {
        return GetComponentsInChildren<CameraState>().FirstOrDefault(where => where.name == stateID);
    }

    public void AddState(GameObject owner, string stateID)
    {
        AddState(owner, IDToState(stateID));
    }  

    public void AddState(GameObject owner, CameraState state)
    {
        ownerToStateMap.Add(new KeyValuePair<GameObject, CameraState>(owner, state));
    }

    public void RemoveState(GameObject owner)
    {
        // Removes only the first pair for this owner, so an owner added twice needs two calls.
        int index = ownerToStateMap.FindIndex(where => where.Key == owner);
        
        if(index >= 0)
            ownerToStateMap.RemoveAt(index);
    }

    void Awake()
    {
        AddState(initialState.gameObject, initialState);
    }

	void FixedUpdate() 
    {
        if (!GetActiveState())
            return;

        Transform targetTransform = GetActiveState().viewPoint;

        float dt = Time.deltaTime;

        float dist = (cameraTransform.position - targetTransform.position).magnitude;

        // A factor of speed / distance * dt moves about maximumLinearSpeed*dt units per step; for
        // example, speed 1, distance 2 and dt 0.02 give 0.01, a move of 0.02. A zero distance
        // gives an infinite factor, which Lerp clamps to 1.
        cameraTransform.position = Vector3.Lerp(
            cameraTransform.position,
            targetTransform.position,
            GetActiveState().maximumLinearSpeed / dist * dt);

        float angle = Quaternion.Angle(cameraTransform.rotation, targetTransform.rotation);

        // Same scheme in degrees: the angle gap divides the speed, so each step turns about
        // maximumAngularSpeed*dt.
        cameraTransform.rotation = Quaternion.Lerp(
            cameraTransform.rotation,
            targetTransform.rotation,
            GetActiveState().maximumAngularSpeed / angle * dt);

	}
}
