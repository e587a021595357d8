/// <summary>
/// Fixed special-weapon effect durations as float constants, plus two weapon-name strings. No unit
/// is attached in code, and COCK_SOCK has the same value as PlayerForms.COCK_SOCK.
/// </summary>
public class SpecialWeaponsStats
{
    public const float RAMPANT_STUN_DURATION = 6f;
    public const float RAMPANT_SHAKE_DURATION = 2f;
    public const float SONICSCREWER_DURATION = 1f;
    public const float DWARF_MAKER_DURATION = 10f;
    public const float THAWS_WEAPON_DURATION = 6f;
    public const float THAWS_FREEZE_DURATION = 3f;
    public const float JETFISTER_ANIMATION_DURATION = 1f;
    public const float ASMUND_DURATION = 7f;
    public const float COCKSOCK_DURATION = 10f;
    public const string COCK_SOCK = "COCK SOCK";
    public const float HESUS_DURATION = 1f;
    public const float LIGHTSAVER_DURATION = 10f;
    public const string PrincessSparklePurgeStick = "PRINCESS SPARKLE PURGE STICK";
}
