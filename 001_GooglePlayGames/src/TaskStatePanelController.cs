/*
 * Pops up a bar naming each task whose status changes during a mission, one task at a time. Start
 * hooks MissionManager: a mission start registers the active mission's tasks, and a finish result
 * unregisters them. A status change shows the task at once and creates a queue timer, or enqueues
 * the task if that timer exists. Each timer tick shows the next queued task, and the timer removes
 * itself when the queue is empty. ShowForTask hides the bar on its own timer after showTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskStatePanelController : MonoBehaviour {
    public UIText description;
    public UIIndicator state;
    public UIController bar;

    public float showTime = 1f;

    Queue<Task> tasksQueue = new Queue<Task>();

    private TaskManager taskMgr;

    private Timer queueTimer;

	// Use this for initialization
	void Start ()
	{
	    MissionManager.Find().onMissionStart += obj => { Register(obj.activeMission); };
        MissionManager.Find().onMissionFinishResult += (obj, result) => Unregister();
	}

    /// <summary>
    /// Register the window for a new mission
    /// </summary>
    /// <param name="mission">The current mission</param>
    public void Register(Mission mission)
    {
        // Unregistering first stops handlers being added twice when the same mission registers
        // again.
        Unregister();
        if (!mission) return;
        TaskManager newTaskMgr = mission.GetComponentInChildren<TaskManager>();
        // The queue is cleared only when the task manager changes, so tasks pending for the same
        // manager remain.
        if (newTaskMgr != taskMgr)
        {
            tasksQueue.Clear();
            taskMgr = newTaskMgr;
        }
        Register();
    }

    /// <summary>
    /// Register for current task manager
    /// </summary>
    public void Register()
    {
        foreach (var task in taskMgr.tasks)
        {
            task.onStatusChanged += HandleTaskOnStatusChanged;
        }
    }

    private void HandleTaskOnStatusChanged(Task obj) {
        if (!queueTimer)
        {
            // The interval is 1.5 times showTime: with showTime 1, each bar hides at 1 and the
            // next queued task can show at 1.5.
            queueTimer = Timer.Create(showTime*1.5f, false);
            queueTimer.onTimeUp += timer =>
            {
                if (tasksQueue.Count > 0)
                {
                    ShowForTask(tasksQueue.Dequeue());
                }
                else
                {
                    timer.Remove();
                }
            };
            ShowForTask(obj);
        }
        else
        {
            tasksQueue.Enqueue(obj);
        }

    }

    void ShowForTask(Task task)
    {
        // A failed task gives state 1, but completed overrides it to 0; a task that is neither
        // failed nor completed also shows state 0.
        int stateIndex = 0;
        if (task.failed)
        {
            stateIndex = 1;
        }

        if (task.completed)
        {
            stateIndex = 0;
        }

        state.SetState(stateIndex);
        description.text = task.initialDescription;
        bar.Show();
        Timer.Create(showTime, false).onTimeUp += timer =>
        {
            timer.Remove();
            bar.Hide();
        };
    }

    /// <summary>
    /// Unregister from task manager events
    /// </summary>
    public void Unregister()
    {
        if (taskMgr)
        {
            foreach (var task in taskMgr.tasks)
            {
                task.onStatusChanged -= HandleTaskOnStatusChanged;
            }
        }
    }

}
