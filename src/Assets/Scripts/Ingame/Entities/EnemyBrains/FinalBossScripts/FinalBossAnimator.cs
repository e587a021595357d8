/// <summary>
/// Holds the final boss's animation names as string constants, so states call PlayAnimation with
/// FinalBossAnimator.Damage and the like instead of repeating literals; it adds no behaviour to
/// AnimatorBase.
/// </summary>
public class FinalBossAnimator : AnimatorBase
{
    //Parameters
    public const string Damage = "Final_Boss_Hurt";
    public const string Idle = "Final_Boss_Idle";
    public const string Spit = "Final_Boss_Spit";
    public const string Left_Smash = "Final_boss_Left_Smash";
    public const string Right_Smash = "Final_boss_Right_Smash";
    public const string Fall = "Final_Boss_Fall";
    public const string Dead = "Final_Boss_Dead";
    public const string Impact = "Final_Boss_Double_impact";
    public const string ImpactRelease = "Final_Boss_Impact_Release";
    public const string Double_Smash = "Final_boss_Double_Smash"; 

}
