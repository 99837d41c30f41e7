/*
 * Places the hero at the start of a run. Initialize restores the inspector StartInfo saved in
 * Awake. If missionIndex is in range, it replaces that with the available mission's start. It then
 * raises ON_INITIALIZE and looks up the start block by id and the road by name. It sets direction,
 * distance, line and position, and finally sets the initial block and the initial hero state.
 */
using UnityEngine;
using System.Linq;

public class InitialSetup : MonoBehaviour
{
	public const string ON_INITIALIZE = "ON_INITIALIZE";
	public Hero hero;
    public Movement cameraMovement;
    public HeroStateController stateController;
    public HeroState gameStartState;
    public bool useSavedValues;
    public int missionIndex;
	/// <summary>
	/// Start info that provides zero level settings
	/// </summary>
	public StartInfo startInfo;
	private StartInfo reservedStart;
	//----------------------- Usefull data holders ---------------
	private float progress = 0.5f;
	private int direction = 1;
	private int line = 1;

    void Awake()
    {
		reservedStart = startInfo;
	}

    public void Initialize()
	{
		// Resetting first means that an out-of-range mission index falls back to the inspector
		// start, not to the previous mission's.
		startInfo = reservedStart;
		MissionManager missionManager = Finder.Find<MissionManager>();

		if (missionManager.missions.Count > missionIndex && missionIndex >= 0)
		{
			startInfo = missionManager.available.startInfo;
		}
		EventDispatcher.CallEvent(ON_INITIALIZE, this); 


		Block block = WorldEditor.Find().GetBlockWithWorldID(startInfo.blockId);
		Road road = block.roads.FirstOrDefault((e)=>e.name == startInfo.roadName);
		
		progress = startInfo.progress;
		direction = startInfo.direction;
		line = startInfo.line;

        hero.movementState.direction = direction;
		// Entered through the hero, so the road's edge and bypass are armed as at any road change.
		hero.road = road;
		// progress is a fraction of the road's length. Example: 0.5 on a 40-unit road puts the
		// hero at distance 20.
		hero.movementState.distance = progress * road.GetLength();
        hero.movementState.line = line;
		hero.ApplyPosition();
		hero.movementState.SetInitialBlock(block);

		stateController.SetStateAsInitial(gameStartState);
    }
}
