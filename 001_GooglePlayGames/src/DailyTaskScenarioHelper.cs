/*
 * Adds a sequence to a bonus scenario when the timed daily task becomes available and removes it
 * when the task is completed.
 */
using UnityEngine;

public class DailyTaskScenarioHelper : MonoBehaviour {

    public BonusScenario scenario;

    public BonusSequence sequence;

	// Use this for initialization
	void Awake () {
        // Awake runs before any Start in the scene, so an onAvailable raised in the controller's
        // Start is not missed when both load together.
        DailyTaskTimedController.Find().onAvailable += HandleDailyTaskTimedControlleronAvailable;
        DailyTaskTimedController.Find().onCompleted += HandleDailyTaskTimedControlleronCompleted;
	}

    void HandleDailyTaskTimedControlleronCompleted (DailyTaskTimedController obj)
    {
        scenario.bonusSequences.Remove(this.sequence);
    }

    void HandleDailyTaskTimedControlleronAvailable (DailyTaskTimedController obj)
    {
        scenario.bonusSequences.Add(this.sequence);
    }
}
