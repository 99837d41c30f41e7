/*
 * Runs one hero state at a time; the active state is the last entry of states, updated each fixed
 * step. SetState replaces the active state when the new one's priority is at least as high, and
 * otherwise queues it on stateStack. Every Finish reaches OnStateFinished through the static
 * onFinished event, which resumes the next queued state or defaultState. Hero reset, death and
 * initial-state events clear or rebuild this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroStateController : MonoBehaviour {
    	
	
	public List<HeroState> states;
    public HeroState defaultState;
	public string activeStateName;
	private int FUPS;
	private int UPC;
	private float last;
    public Stack<HeroState> stateStack = new Stack<HeroState>();
	public float timeScale = 1;

	
	public List<HeroState> heroStates
	{
		get; private set;
	}
	
	
	public HeroState GetActiveState()
	{
		return states.Count > 0 ? states[states.Count - 1] : null;
	}

    public HeroState activeState
    {
        get
        {
            return states.Count > 0 ? states[states.Count - 1] : null;
        }
    }

	public HeroState initialState;
    // Use this for initialization
    void Start() {
        states.Add(defaultState);
        // Subscribed before OnRestart, so finishing defaultState there already runs
        // OnStateFinished.
        HeroState.onFinished += OnStateFinished;
        Hero.Find().onSetInitialState += OnSetInitialState;
        Hero.Find().onDie += OnHeroDied;
		Hero.Find().onReset += HandleonReset;
        OnRestart();
		heroStates = new List<HeroState>(GetComponentsInChildren<HeroState>());
    }

    void OnDestroy() {
        HeroState.onFinished -= OnStateFinished;
    }

	void HandleonReset (Hero obj)
	{
		if(activeState)
			activeState.Finish();
		states.Clear();
		OnRestart();
		// initialState is already active after OnRestart, so this call only invokes its
		// InterruptState.
		SetState(initialState);
	}

    void OnHeroDied(Hero hero, int deathType)
    {
        stateStack.Clear();
    }

    void OnSetInitialState(Hero hero)
    {
        OnRestart();
    }

    /// <summary>
    /// Pops every copy of the finished state off the stack top, then resumes the next queued state
    /// or defaultState and initialises it. For example, with roll on top of run, a finishing roll
    /// is popped and run resumes.
    /// </summary>
    void OnStateFinished(HeroState state)
    {
        states.Remove(state);

        HeroState _stateForStack = defaultState;
        while (stateStack.Count > 0 && stateStack.Peek() == state)
        {
            stateStack.Pop();
        }
        if (stateStack.Count > 0)
        {
            _stateForStack = stateStack.Pop();
        };

        states.Add(_stateForStack);
        _stateForStack.InitState();
    }

    void OnRestart()
    {
        if (activeState)
            activeState.Finish();
        stateStack.Clear();
        states.Clear();
        SetState(initialState);
    }

    void FixedUpdate()
    {
		// With fixedDeltaTime 0.02 and timeScale 0.5, each state advances by 0.01 per step.
		float _deltaTime = Time.fixedDeltaTime * timeScale;
        HeroState _activeState = GetActiveState();
        if (_activeState)
        {
            _activeState.UpdateState(_deltaTime);
        }
    }

    public void SetState(HeroState newState)
    {
        HeroState _curState = GetActiveState();

        if (_curState)
        {
            // A lower-priority request does not interrupt; it is queued to start once the current
            // state finishes.
            if (_curState.priority > newState.priority)
            {
                // With two or more queued entries, it is pushed only if the top ranks below the
                // current state and is not already this state.
                if(stateStack.Count > 1 && stateStack.Peek().priority < _curState.priority
                    && stateStack.Peek() != newState) 
                    stateStack.Push(newState);
                else if (stateStack.Count <= 1)
                    stateStack.Push(newState);
            }
            else
            {
                _curState.InterruptState(); // usualy works only for roll 

                // Re-requesting the active state does not restart it.
                if (_curState != newState)
                {
                    states.Remove(_curState);
                    states.Add(newState);
                    newState.InitState();
                }
            }
        }
        else
        {
            // With no active state, the new one is added without InitState being called.
            if (_curState != newState)
            {
                states.Remove(_curState);
                states.Add(newState);
            }
        }
    }

	/// <summary>
	/// Both lists are cleared before the old state finishes, so OnStateFinished puts defaultState
	/// into the empty list; newState is added after it and becomes active.
	/// </summary>
	public void SetStateAsInitial(HeroState newState)
	{
		HeroState _curState = activeState;
		states.Clear();
		stateStack.Clear();
		if (_curState)
		{
			_curState.Finish();
		}
		states.Add(newState);
		
		activeState.InitState();
	}
}
