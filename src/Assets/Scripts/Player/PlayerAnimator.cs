/*
 * Wraps the player's Animator with constant parameter and state names. It picks attack animations
 * from weapon type and attack counter: certain counters jump straight to a named combo state with
 * Play, and all other counters fire the generic Attack trigger. It also drives a separate press-B
 * prompt animator. player is resolved from entity in Start, and UpdateMovement does nothing before
 * that.
 */
using UnityEngine;

public class PlayerAnimator : AnimatorBase
{
    #region ConstParameters
    public const string Stun = "Stunned";
    public const string Dodge = "Dodge";

    public const string Death = "Dead";
    public const string Charging = "Charging";
    public const string Charge = "Charge";
    public const string Throw = "ThrowWeapon";
    public const string Hyper = "GetHyper";
    public const string Knockback = "Knockback";
    public const string Getup = "Getup";
    public const string Rainbow = "Rainbow";
    public const string Slam = "Slam";
    public const string Bubble = "Bubble";
    public const string ReverseThrow = "ThrowReverseWeapon";
    public const string Fall = "Fall";
    public const string JetFister = "JetFister";
    public const string SummonCock = "SummonCock";
    public const string ReturnCock = "ReturnCock";
    public const string CancelAction = "Cancel";
    public const string DodgeAttack = "DodgeAttack";
    public const string LeaveDodge = "LeaveDodge";
    public const string SonicScrewer = "Sonic Screwer";

    public const string Move = "Move";
    public const string Idle = "Idle";
    public const string defaultAnimation = "Fists Motion";

    /// <summary>
    /// Parameter and state names on the Animator; they must match the controller exactly or the
    /// calls have no effect.
    /// </summary>
    private const string _pressBAnim = "Play";
    private const string _moveAnimator = "MoveSpeed";
    private const string _weaponType = "WeaponType";
    private const string _attackNumber = "AttackNumber";

    private const string _attack = "Attack";
    private const string _damage = "Damage";
    private const string _damageNumber = "Damage Animation";
    private const string _revert = "Revert";
    private const string _beastMode = "Beast";

    private const string combo1 = "Combo 1";
    private const string combo2 = "Combo 2";
    private const string combo3 = "Combo 3";
    private const string combo4 = "Combo 4";
    private const string combo5 = "Combo 5";
    private const string combo6 = "Combo 6";

    //Short combo
    private const string Scombo1 = "SCombo 1";
    private const string Scombo2 = "SCombo 2";

    //Medium combo
    private const string Mcombo1 = "MCombo 1";
    private const string Mcombo2 = "MCombo 2";

    //Long combo
    private const string Lcombo1 = "LCombo 1";
    private const string Lcombo2 = "LCombo 2";
    #endregion

    public Animator pressBAnimator;

    #region PrivateFields
    private Player player;
    #endregion


    #region Initilization
    void Start()
    {
        player = entity as Player;
    }

    /// <summary>
    /// A dodge hides the press-B prompt before the trigger fires.
    /// </summary>
    public override void SetTrigger(string trigger)
    {
        if (trigger == Dodge)
        {
            PressB(false);
        }

        base.SetTrigger(trigger);
    }
    #endregion

    #region PublicMethods
    public void UpdateMovement(float moveSpeed)
    {
        // The Animator is fetched lazily in case movement updates arrive before it was assigned.
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        if (player != null)
        {
            animator.SetFloat(_moveAnimator, moveSpeed);
        }
    }

    public void WeaponAttack(WeaponType weaponType, int attackCounter)
    {
        // THROWABLE fires the throw trigger. NONE and any other value match no case and play
        // nothing.
        switch (weaponType)
        {
            case WeaponType.FIST:
                HandsCombo(attackCounter);
                break;

            case WeaponType.SHORT:
                ShortWeaponCombo(attackCounter);
                break;

            case WeaponType.MEDIUM:
                MediumWeaponCombo(attackCounter);
                break;

            case WeaponType.LONG:
                LongWeaponCombo(attackCounter);
                break;

            case WeaponType.THROWABLE:
                animator.SetTrigger(Throw);
                break;
        }

    }

    public void Attack(int attackCounter)
    {
        HandsCombo(attackCounter);
    }

    public void SetWeaponType(WeaponType weaponType)
    {
        // The enum's integer value is written directly, so the controller's WeaponType conditions
        // depend on the enum order.
        animator.SetInteger(_weaponType, (int)weaponType);
    }

    public void BeastMode(OBROTRAState state)
    {
        switch (state)
        {
            case OBROTRAState.BEAST:
                animator.SetTrigger(_beastMode);
                break;
            case OBROTRAState.ENABLE_OBROTRA:
                // Revert is entered immediately with Play instead of through a trigger.
                animator.Play(_revert);
                break;
        }
    }

    public void PressB(bool state)
    {
        if (state)
        {
            // The prompt copies the player's x scale so it faces the same way; an x scale of -1
            // mirrors it.
            pressBAnimator.transform.localScale = new Vector3(player.transform.localScale.x, 1, 1);
        }

        pressBAnimator.SetBool(_pressBAnim, state);
    }

    public void Damage()
    {
        // The integer overload excludes the maximum, so this picks damage animation 0 or 1.
        animator.SetInteger(_damageNumber, Random.Range(0, 2));
        animator.SetTrigger(_damage);
    }
    #endregion

    #region PrivateMethods
    private void ShortWeaponCombo(int attackCounter)
    {
        // A pending Attack trigger is cleared first so it cannot fire after a direct Play jump.
        animator.ResetTrigger(_attack);

        // Counters 1 and 2 jump straight to the two named combo states; any other counter advances
        // through the Attack trigger.
        if(attackCounter == 1)
        {
            animator.Play(Scombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Scombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    private void MediumWeaponCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);

        if (attackCounter == 1)
        {
            animator.Play(Mcombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Mcombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    private void LongWeaponCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);
        if (attackCounter == 1)
        {
            animator.Play(Lcombo1);
        }
        else if (attackCounter == 2)
        {
            animator.Play(Lcombo2);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }

    private void HandsCombo(int attackCounter)
    {
        animator.ResetTrigger(_attack);
        // Only counters 2, 5, 8, 11, 14 and 17 (every third, starting at 2) jump to Combo 1 to 6.
        // Every other counter, including those above 17, fires the Attack trigger.
        if (attackCounter == 2)
        {
            animator.Play(combo1);
        }
        else if (attackCounter == 5)
        {
            animator.Play(combo2);
        }
        else if (attackCounter == 8)
        {
            animator.Play(combo3);
        }
        else if (attackCounter == 11)
        {
            animator.Play(combo4);
        }
        else if (attackCounter == 14)
        {
            animator.Play(combo5);
        }
        else if (attackCounter == 17)
        {
            animator.Play(combo6);
        }
        else
        {
            animator.SetTrigger(_attack);
        }
    }
    #endregion
}
