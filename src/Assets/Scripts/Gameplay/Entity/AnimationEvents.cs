//Sent by the animation clips (through AnimatorBase) to the entity's current state
public enum AnimationEvents
{
    START,
    STOP,
    ATTACK,
    ATTACK_END,
    MELEE_ATTACK,
    LAY_EGG,
    GHOST_FX
}
