/*
 * Tests the Eve event bus and the StateMachine against the rules the game relies on. EventBusTests
 * is itself an EventListener and stores what its handlers hear in heard. Each bus test calls
 * Eve.ClearAll first so that listeners registered elsewhere do not fire. StateMachineTests records
 * each state's DoBefore and DoAfter in a shared static trace, which each test clears before
 * building its machine.
 */
using System.Collections.Generic;
using Xunit;

public class EventBusTests : EventListener
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this list starts empty in every test.
    /// </summary>
    List<string> heard = new List<string>();

    void OnRound(BaseEvent e)
    {
        // Records the event's state name, e.g. "round GAME_STARTED".
        heard.Add("round " + (e as E_RoundState).State);
    }

    void OnPause(BaseEvent e)
    {
        heard.Add("pause");
    }

    [Fact]
    public void DispatchIsSynchronousOnTheExactTypeAndListensOnce()
    {
        Eve.ClearAll();
        Eve.Listen<E_RoundState>(OnRound, this);
        // Registering the same handler for the same listener again must be ignored: heard ends
        // with one entry, not two.
        Eve.Listen<E_RoundState>(OnRound, this);
        // No pause event is triggered, so this listener shows that an E_RoundState reaches only
        // listeners of that exact type.
        Eve.Listen<E_GameIsPaused>(OnPause, this);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));

        // The entry is already there when TriggerEvent returns, which shows the dispatch is
        // synchronous.
        Assert.Equal(new[] { "round GAME_STARTED" }, heard.ToArray());
    }

    [Fact]
    public void HandlersMayTriggerAndCancelDuringADispatch()
    {
        Eve.ClearAll();
        // A second listener with its own heard list, so its calls can be told apart from this
        // instance's.
        EventBusTests other = new EventBusTests();
        // During dispatch, this handler cancels other's listening by listener and type name and
        // then triggers a pause event inside the ongoing dispatch.
        Eve.Listen<E_RoundState>(e => { heard.Add("first"); Eve.CancelListener(other, "EventBusTests"); Eve.TriggerEvent(new E_GameIsPaused(true)); }, this);
        // Registered after the cancelling handler, so it is cancelled before its turn on the very
        // first dispatch.
        Eve.Listen<E_RoundState>(other.OnRound, other);
        Eve.Listen<E_GameIsPaused>(OnPause, this);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_LOST));
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_LOST));

        // "pause" sits between the two "first" entries, so the nested trigger is fully dispatched
        // before the outer handler returns, and the second round event still reaches this
        // instance.
        Assert.Equal(new[] { "first", "pause", "first", "pause" }, heard.ToArray());
        // other.OnRound never ran, even though it was registered when the first dispatch began.
        Assert.Empty(other.heard);
    }
}

public class StateMachineTests
{
    /// <summary>
    /// Static because the nested state classes write to it; each test clears it first.
    /// </summary>
    static List<string> trace = new List<string>();

    class Idle : State
    {
        /// <summary>
        /// Reading CurrentState here shows whether the machine makes a state current before calling
        /// its DoBefore.
        /// </summary>
        public override void DoBefore() { trace.Add("Idle in, current " + stateMachine.CurrentState.GetType().Name); }
        /// <summary>
        /// Moves on at the first update to the name passed to Init, which is "Attack" for the idle
        /// state below.
        /// </summary>
        public override void UpdateState(float deltaTime) { ChangeState(ToState); }
        public override void DoAfter() { trace.Add("Idle out"); }
    }

    class Attack : State
    {
        public override void DoBefore() { trace.Add("Attack in, current " + stateMachine.CurrentState.GetType().Name); }
        public override void UpdateState(float deltaTime) { }
        public override void DoAfter() { trace.Add("Attack out"); }
    }

    class Dead : State
    {
        public override void DoBefore() { trace.Add("Dead in"); }
        public override void UpdateState(float deltaTime) { }
        public override void DoAfter() { }
    }

    [Fact]
    public void TransitionsLeaveTheOldStateAndEnterTheNewOneByKeyOrName()
    {
        trace.Clear();
        StateMachine machine = new StateMachine();
        Idle idle = new Idle();
        // The second argument is the name ToState returns, so the first update moves to the state
        // added under Attack.
        idle.Init(machine, "Attack");
        Attack attack = new Attack();
        attack.Init(machine);
        machine.AddState<Idle>(idle);
        machine.AddState<Attack>(attack);

        machine.SetState<Idle>();
        machine.UpdateStateMachine(0.1f);
        // Dead was never added: the asserts expect no entry in trace, Attack to stay current and
        // HasBehaviour<Dead> to be false.
        machine.ChangeState<Dead>();

        // SetState enters Idle, the update leaves Idle and enters Attack, and each DoBefore
        // already sees itself as current.
        Assert.Equal(new[] { "Idle in, current Idle", "Idle out", "Attack in, current Attack" }, trace.ToArray());
        Assert.Same(attack, machine.CurrentState);
        Assert.False(machine.HasBehaviour<Dead>());
    }

    [Fact]
    public void SetStateEntersWithoutLeavingAndOneStateServesSeveralKeys()
    {
        trace.Clear();
        StateMachine machine = new StateMachine();
        Dead dead = new Dead();
        dead.Init(machine);
        Attack attack = new Attack();
        attack.Init(machine);
        machine.AddState<Attack>(attack);
        machine.AddState<Dead>(dead);
        // The same Dead instance is also stored under the Idle key.
        machine.AddState<Idle>(dead);

        // trace[0] is "Attack in, current Attack", which the GetRange below skips.
        machine.SetState<Attack>();
        // SetState enters Dead without calling Attack's DoAfter.
        machine.SetState<Dead>();
        // Leaving Dead records nothing, then the same instance is entered again through the Idle
        // key.
        machine.ChangeState("Idle");

        Assert.Equal(new[] { "Dead in", "Dead in" }, trace.GetRange(1, 2).ToArray());
        Assert.DoesNotContain("Attack out", trace);
    }
}
