global using Aggro = SwarmStatus;
global using SWARM = SwarmStatus;

//Where an enemy stands in the swarm, and what it asks the SwarmManager for (Aggro)
public enum SwarmStatus
{
    /// <summary>
    /// Aliases share values, so a switch cannot have cases for both SWARMING and WAIT.
    /// </summary>
    PENDING,
    SWARMING,
    ATTACKING,
    GET,
    LEAVE,
    //Waiting for its turn to attack
    WAIT = SWARMING,
    //Out of the swarm: it has the aggro
    off = ATTACKING
}
