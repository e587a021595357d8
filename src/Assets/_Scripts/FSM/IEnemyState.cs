//What other scripts read of an entity's state machine
public interface IEnemyState
{
    State CurrentState { get; }
}
