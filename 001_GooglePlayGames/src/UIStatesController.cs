using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Root controller of named UI states over controllers[]: a state replaces the current one, or is
/// laid over it as a dialog.
/// </summary>
public class UIStatesController : UIController
{
    [Serializable]
    public class State
    {
        public string name;
        public int[] indexes = new int[0];
    }

    public UIController[] controllers = new UIController[0];
    public State[] states = new State[0];
    public State currentState = new State();
    public string lastState;

    bool stateShown;
    readonly List<State> dialogs = new List<State>();
    readonly List<string> history = new List<string>();
    int backFrame = -1;

    public static UIStatesController Find()
    {
        return Finder.Find<UIStatesController>();
    }

    /// <summary>
    /// The top-most state shown: the last dialog laid over the current state, else the state.
    /// </summary>
    public string LastActive
    {
        get { return dialogs.Count > 0 ? dialogs[dialogs.Count - 1].name : currentState.name; }
    }

    void Start()
    {
        foreach (UIController controller in controllers)
        {
            controller.view.show = false;
        }
        Show(states[0].name);
    }

    public void Show(string stateName, bool dynamic = false)
    {
        State state = states.FirstOrDefault(s => s.name == stateName);
        if (state == null)
        {
            Debug.LogWarning("No UI state " + stateName);
            return;
        }
        Change(() =>
        {
            dialogs.Remove(state);
            if (dynamic)
            {
                dialogs.Add(state);
                return;
            }
            if (currentState.name != null && currentState.name != stateName)
            {
                history.Add(currentState.name);
            }
            lastState = currentState.name;
            currentState = state;
            stateShown = true;
            dialogs.Clear();
        });
    }

    public void Hide(string stateName, bool dynamic)
    {
        Change(() =>
        {
            dialogs.RemoveAll(s => s.name == stateName);
            if (!dynamic && currentState.name == stateName)
            {
                stateShown = false;
            }
        });
    }

    /// <summary>
    /// Returns to the state the current one replaced.
    /// </summary>
    public void Back()
    {
        if (history.Count > 0)
        {
            string previous = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            Show(previous);
            history.RemoveAt(history.Count - 1);
        }
    }

    /// <summary>
    /// True in the frame the back key was pressed, for the top-most view only, once.
    /// </summary>
    public static bool IsBackButton(UIElement view)
    {
        UIStatesController root = Find();
        if (!Input.GetKeyDown(KeyCode.Escape) || !root || root.backFrame == Time.frameCount || root.TopView() != view)
        {
            return false;
        }
        root.backFrame = Time.frameCount;
        return true;
    }

    /// <summary>
    /// The view of the first controller (the main screen) of the top-most state shown.
    /// </summary>
    public UIView TopView()
    {
        State top = Shown().LastOrDefault(s => s.indexes.Length > 0);
        return top == null ? null : controllers[top.indexes[0]].view;
    }

    List<State> Shown()
    {
        List<State> shown = new List<State>(dialogs);
        if (stateShown)
        {
            shown.Insert(0, currentState);
        }
        return shown;
    }

    void Change(Action change)
    {
        List<int> before = Shown().SelectMany(s => s.indexes).Distinct().ToList();
        change();
        List<int> after = Shown().SelectMany(s => s.indexes).Distinct().ToList();
        foreach (int i in before.Except(after))
        {
            controllers[i].Hide();
        }
        foreach (int i in after.Except(before))
        {
            controllers[i].Show();
        }
    }
}
