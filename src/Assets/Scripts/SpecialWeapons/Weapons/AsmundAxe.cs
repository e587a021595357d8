/*
 * Runs a special weapon that plays a reverse-throw animation and spends a charge when started,
 * then fakes the player's death and raises a beast-mode event on attack, for seven seconds. A
 * static flag records that one duration has finished. While it is set, each later enable marks the
 * weapon used, and destroying an instance clears it.
 */
using UnityEngine;

public class AsmundAxe : SpecialWeapons
{
    /// <summary>
    /// Static, so one finished use affects every instance of this weapon.
    /// </summary>
    static bool oneTimeCompleted = false;
    ThrowingWeapon throwingWeapon;

    protected override void Awake()
    {
        base.Awake();
        throwingWeapon = GetComponent< ThrowingWeapon >();
    }

    void Start()
    {
        weaponDuration = 7f;
        skipAttackAnimation = true;
    }

    void OnEnable()
    {
        if( oneTimeCompleted == true )
        {
            
            //Axe is in its one time only mode
            isUsed = true;
        }
        
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        if( oneTimeCompleted == true )
        {
            
            oneTimeCompleted = false;
        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        isActive = true;
		player.PlayerAnimator.SetTrigger( "ThrowReverseWeapon" );
        throwingWeapon.enabled = false;
        DecreaseCharges( true );
    }

    public override void OnSpecialWeaponAttack()
    {
		player.ActivateFakeDeath( true );
		Eve.TriggerEvent( new E_TransformToBeastMode( OBROTRAState.ENABLE_ASMUND ) );
    }

    protected override void OnDurationEnd()
    {
        isActive = false;
        oneTimeCompleted = true;
        
        ChargesCheck();

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        if( throwingWeapon != null )
        {
            throwingWeapon.enabled = true;
        }
    }
}
