/// <summary>
/// Lists ten beast pet kinds, from TUTORIAL first to TIMESTOP last.
/// </summary>
public enum BeastType
{
    TUTORIAL,
    RAGE,
    DOCTOR,
    DEFENSE,
    SPEED,
    DAMAGE,
    DOT,
    RESURRECTION,
    VAMPIRE,
    TIMESTOP
}
