using System;

//Base of every behaviour a StateMachine runs
[Serializable]
public abstract class State
{
    protected StateMachine stateMachine;

    //Name of the state to go to when this one is done
    public string ToState { get; set; }

    public State()
    {
    }

    public State(StateMachine fsm)
    {
        stateMachine = fsm;
    }

    public void Init(StateMachine fsm)
    {
        stateMachine = fsm;
    }

    public void Init(StateMachine fsm, string toState)
    {
        stateMachine = fsm;
        ToState = toState;
    }

    protected void ChangeState(string stateName)
    {
        stateMachine.ChangeState(stateName);
    }

    public abstract void DoBefore();

    public abstract void UpdateState(float deltaTime);

    public abstract void DoAfter();

    public virtual void FixedUpdateState()
    {
    }

    public virtual void Pause(bool pause)
    {
    }

    public virtual void OnAnimationTrigger(AnimationEvents aEvent)
    {
    }
}
