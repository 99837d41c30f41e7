using UnityEngine;

/// <summary>
/// Represents representation of road for hero to keep "ground platform" at road position.
/// </summary>
public partial class GroundPlatformController : MonoBehaviour {

    void Update()
    {
        Movement move = Hero.Find().movement;
        this.position = move.roadPosition;
	    this.rotation = move.roadRotation;
    }
}
