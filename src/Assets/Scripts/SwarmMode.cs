/// <summary>
/// Kinds of play session: none, level, boss level, challenges, tutorial.
/// </summary>
public enum SwarmMode
{
    NONE,
    LEVEL,
    BOSSLEVEL,
    CHALLENGES,
    TUTORIAL
}
