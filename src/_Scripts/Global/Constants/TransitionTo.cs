/*
 * State-name strings used as transition targets. Shared enemy behaviours come first, then groups
 * for a chicken, specific enemies, an OBROTRA clone, per-area bosses, a dwarf grab sequence,
 * weapon-inflicted states and a food-caused fear state. Every value equals its field name except
 * WizardTurnFireOff. A string compared against these with == must match exactly, including case
 * and spelling.
 */
using UnityEngine;

public class TransitionTo
{
    /// <summary>
    /// Generic enemy states: decisions, idle, death, charge, damage, knock-back and knock-fall,
    /// melee and ranged attacks with their approach moves, random wandering, swarming, blocking,
    /// and two tutorial states.
    /// </summary>
    public const string DecisionState = "DecisionState";
    public const string EnemyIdleState = "EnemyIdleState";
    public const string EnemyDeadState = "EnemyDeadState";
    public const string EnemyChargingState = "EnemyChargingState";
    public const string EnemyDamageState = "EnemyDamageState";
    public const string EnemyKnockBack = "EnemyKnockBack";
    public const string GoOutOfTheScreen = "GoOutOfTheScreen";
    public const string EnemyMeleeAttackState = "EnemyMeleeAttackState";
    public const string EnemyRangeAttackState = "EnemyRangeAttackState";
    public const string GoToARandomPointState = "GoToARandomPointState";
    public const string EnemyGoToMeleeAttackPosition = "EnemyGoToMeleeAttackPosition";
    public const string EnemyGoToRangeAttackPosition = "EnemyGoToRangeAttackPosition";
    public const string GoToARandomPointInTheScreen = "GoToARandomPointInTheScreen";
    public const string EnemyKnockFall = "EnemyKnockFall";
    public const string SwarmDecision = "SwarmDecision";
    public const string MeleeSwarmState = "MeleeSwarmState";
    public const string EnemyBlockState = "EnemyBlockState";
    public const string TutorialEnemyGoToPosition = "TutorialEnemyGoToPosition";
    public const string TutorialEnemyWaitAtPosition = "TutorialEnemyWaitAtPosition";

    //Chicken
    public const string ChickenGoToARandomPointState = "ChickenGoToARandomPointState";
    /// <summary>
    /// The chicken's idle and wander names are distinct strings from the generic EnemyIdleState and
    /// GoToARandomPointState.
    /// </summary>
    public const string ChickenIdleState = "ChickenIdleState";
    /// <summary>
    /// The value keeps the field's spelling, ChichenDeadState, so a target spelled ChickenDeadState
    /// would not equal it.
    /// </summary>
    public const string ChichenDeadState = "ChichenDeadState";

    //Lab Round
    public const string ApeChargeState = "ApeChargeState";
    /// <summary>
    /// This block names states for many enemy types: apes, cat lady, hobo, doctor, sewer mutant,
    /// security guard, assassin, chicken, creeper, chef, troll, footballer, goo, droid and camera
    /// bot. The heading does not affect the values.
    /// </summary>
    public const string CatLadyChargeState = "CatLadyChargeState";
    public const string HoboRideState = "HoboRideState";
    public const string EvilDoctorTeleport = "EvilDoctorTeleport";
    public const string PooMonsterDeadState = "PooMonsterDeadState";
    public const string SewerMutantTentacleGrab = "SewerMutantTentacleGrab";
    public const string SewerMutantRangeAttack = "SewerMutantRangeAttack";
    public const string SecurityGuardRide = "SecurityGuardRide";
    public const string SecurityGuardStop = "SecurityGuardStop";
    public const string AssassinFall = "AssassinFall";
    public const string EvilChickenCharge = "EvilChickenCharge";
    public const string EvilChickenLayEgg = "EvilChickenLayEgg";
    public const string CreeperExplosion = "CreeperExplosion";
    public const string CreeperGoToExplode = "CreeperGoToExplode";
    public const string CreeperIdle = "CreeperIdle";
    public const string MasterChefThrowGrenadeState = "MasterChefThrowGrenadeState";
    public const string MasterChefRangeAttack = "MasterChefRangeAttack";
    public const string TrollTypeWriting = "TrollTypeWriting";
    public const string InternetTrollMeleeAttack = "InternetTrollMeleeAttack";
    public const string FootBallerChargeAttack = "FootBallerChargeAttack";
    public const string EliteAssasinAttack = "EliteAssasinAttack";
    public const string EliteAssasinGoToAttack = "EliteAssasinGoToAttack";
    public const string ChangeToGoo = "ChangeToGoo";
    public const string GooMovement = "GooMovement";
    public const string GooAttack = "GooAttack";
    public const string SecurityDroidMalfunction = "SecurityDroidMalfunction";
    public const string SecurityDroidWalk = "SecurityDroidWalk";
    public const string SecurityDroidHoverState = "SecurityDroidHoverState";
    public const string CameraBotMovement = "CameraBotMovement";
    public const string CameraBotDrop = "CameraBotDrop";
    public const string CameraBotVunerable = "CameraBotVunerable";
    public const string CameraBotPop = "CameraBotPop";

    //OBROTRA Clone
    public const string OBROTRACloneRush = "OBROTRACloneRush";
    /// <summary>
    /// The OBROTRA clone has only two states of its own, a rush and a back flip.
    /// </summary>
    public const string OBROTRACloneBackFlip = "OBROTRACloneBackFlip";

    //Battle Lab Finnal Boss
    public const string ProffesorDecision = "ProffesorDecision";
    /// <summary>
    /// Values for this boss keep the Proffesor spelling used in the field names.
    /// </summary>
    public const string ProffesorChairError = "ProffesorChairError";
    public const string ProffesorProbInitGoIn = "ProffesorProbInitGoIn";
    public const string ProffesorLaunchMissiles = "ProffesorLaunchMissiles";
    public const string ProffesorGoOutOfTheScreen = "ProffesorGoOutOfTheScreen";
    public const string ProffesorGoOutAndIn = "ProffesorGoOutAndIn";

    //Sewers Round
    public const string PoopyPieIdle = "PoopyPieIdle";
    /// <summary>
    /// Sewers boss states. PoopyIsDownState is the only entry here without the PoopyPie prefix.
    /// </summary>
    public const string PoopyPieDecision = "PoopyPieDecision";
    public const string PoopyPieChasePlayer = "PoopyPieChasePlayer";
    public const string PoopyPieGoToThrone = "PoopyPieGoToThrone";
    public const string PoopyIsDownState = "PoopyIsDownState";
    public const string PoopyPieMoveUpDown = "PoopyPieMoveUpDown";
    public const string PoopyPieChangesPoopy = "PoopyPieChangesPoopy";

    //GamesConvention Round
    public const string CaptainFootBallIdle = "CaptainFootBallIdle";
    /// <summary>
    /// Games-convention states cover three Captain variants (FootBall, Cosplay, Anime) and a
    /// wizard. Only the anime variant has its own decision state.
    /// </summary>
    public const string CaptainFootBallBounce = "CaptainFootBallBounce";
    public const string CaptainFootBallRoll = "CaptainFootBallRoll";
    public const string CaptainCosplayDead = "CaptainCosplayDead";
    public const string CaptainAnimeGoToAttack = "CaptainAnimeGoToAttack";
    public const string CaptainAnimeAttack = "CaptainAnimeAttack";
    public const string CaptainAnimeBlowBubble = "CaptainAnimeBlowBubble";
    public const string CaptainAnimeSummonTentacle = "CaptainAnimeSummonTentacle";
    public const string CaptainAnimeDecisionState = "CaptainAnimeDecisionState";
    public const string CaptainAnimeDash = "CaptainAnimeDash";
    public const string CaptainAnimeIdle = "CaptainAnimeIdle";
    /// <summary>
    /// This is the one value that differs from its field name. WizardTurnFireOff holds
    /// "CaptainPutWizardTurnFireOffFireOff", so a target built from the field name would not match.
    /// </summary>
    public const string WizardTurnFireOff = "CaptainPutWizardTurnFireOffFireOff";
    public const string WizardFireIdle = "WizardFireIdle";
    public const string WizardFrost = "WizardFrost";
    /// <summary>
    /// Vunerable has no owner prefix, unlike CameraBotVunerable, and field and value share that
    /// spelling.
    /// </summary>
    public const string Vunerable = "Vunerable";
    public const string WizardIdleState = "WizardIdleState";

    //Tower Round
    public const string FinalBossIdle = "FinalBossIdle";
    /// <summary>
    /// Tower final-boss states. The left, right and double smashes are three separate strings, not
    /// one shared state.
    /// </summary>
    public const string FinalBossMovement = "FinalBossMovement";
    public const string FinalBossDead = "FinalBossDead";
    public const string FinalBossSpit = "FinalBossSpit";
    public const string FinalBossAttackDecision = "FinalBossAttackDecision";
    public const string FinalBossGoToCenter = "FinalBossGoToCenter";
    public const string FinalBossLeftSmash = "FinalBossLeftSmash";
    public const string FinalBossRightSmash = "FinalBossRightSmash";
    public const string FinalBossDoubleSmash = "FinalBossDoubleSmash";
    public const string FinalBossSpecialAttack = "FinalBossSpecialAttack";
    public const string FinalBossGoUp = "FinalBossGoUp";

    //Grab State List
    public const string TurnDwarfState = "TurnDwarfState";
    /// <summary>
    /// The grab sequence has three states: turning into a dwarf, acting as one, and dying as one.
    /// </summary>
    public const string DwarfBehaviourState = "DwarfBehaviourState";
    public const string DwarfDeathState = "DwarfDeathState";

    //Weapon States
    public const string RaptureState = "RaptureState";
    /// <summary>
    /// Weapon-effect states. FearState below is the single food-caused state.
    /// </summary>
    public const string ThawedState = "ThawedState";
    public const string StunState = "StunState";
    public const string PushState = "PushState";
    public const string FistedState = "FistedState";

    //Foods State
    public const string FearState = "FearState";
}
