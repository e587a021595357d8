using System;
using System.Collections.Generic;
using UnityEngine;

//Runs one State at a time; states are found by the type they were added under (or its name)
public class StateMachine
{
    private Dictionary<Type, State> states = new Dictionary<Type, State>();

    public State CurrentState { get; private set; }

    public void AddState<T>(State state) where T : State
    {
        states[typeof(T)] = state;
    }

    public void AddState(State state)
    {
        states[state.GetType()] = state;
    }

    public bool HasBehaviour<T>() where T : State
    {
        return states.ContainsKey(typeof(T));
    }

    public void ChangeState<T>() where T : State
    {
        State state;
        if (states.TryGetValue(typeof(T), out state))
        {
            Change(state);
        }
        else
        {
            Debug.LogWarning("StateMachine: no state " + typeof(T).Name);
        }
    }

    public void ChangeState(string stateName)
    {
        foreach (KeyValuePair<Type, State> pair in states)
        {
            if (pair.Key.Name == stateName)
            {
                Change(pair.Value);
                return;
            }
        }

        Debug.LogWarning("StateMachine: no state " + stateName);
    }

    //Enters a state without leaving the current one (initial states)
    public void SetState<T>() where T : State
    {
        State state;
        if (states.TryGetValue(typeof(T), out state))
        {
            CurrentState = state;
            state.DoBefore();
        }
        else
        {
            Debug.LogWarning("StateMachine: no state " + typeof(T).Name);
        }
    }

    public void UpdateStateMachine(float deltaTime)
    {
        if (CurrentState != null)
        {
            CurrentState.UpdateState(deltaTime);
        }
    }

    public void FixedUpdateStateMachine()
    {
        if (CurrentState != null)
        {
            CurrentState.FixedUpdateState();
        }
    }

    private void Change(State state)
    {
        if (CurrentState != null)
        {
            CurrentState.DoAfter();
        }

        //Set before DoBefore: a state may change state again as soon as it is entered
        CurrentState = state;
        state.DoBefore();
    }
}
