using UnityEngine;
using System; 
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Enemies base class
/// Contains basic Enemy functionality such as Init, TakeDamage, Kill, Resurrect
/// Other Abstract methods like Init StateMachine and Set State 
/// </summary>

public abstract class EnemyBase : CharacterEntity, IDamageable
{
    /// <summary>
    /// Handler signature for deaths that go through TakeDamage. It carries the damage type that
    /// caused the kill.
    /// </summary>
    public delegate void EnemyBaseDelegate(EnemyBase enemy, DamageType damageType); 
    
    /// <summary>
    /// This event is static, so one subscription hears every enemy. It is raised only from the
    /// death branch of TakeDamage, never from Kill, so drowning deaths do not raise it.
    /// </summary>
    public static event EnemyBaseDelegate Event_Enemy_Died_By_Damage_Type;
    
    //PUBLIC VARS
    /// <summary>
    ///Name of the Enemy
    ///Life of the enemy
    ///SwarmStatus
    ///enemyUI Gameobject outside so that we can disable it
    ///specialFx SpellModifications
    ///SpecialBehaviorStates 
    /// </summary>
    public string Name;
    /// <summary>
    /// This is the starting health. InitHealth copies it into initialLife, and Resurrect restores
    /// it from there.
    /// </summary>
    public float life;
    public SwarmStatus SwarmStatus;
    [HideInInspector]
    public EnemyUI enemyUI;
    [HideInInspector]
    public SpecialWeaponsFeedback specialFX;
    public SpecialBehaviorStates specialBehavior;
    public SpawnPoint spawnPoint;

    //PROTECTED
    /// <summary>
    /// Variables for initializing spawn of the Enemy
    /// and controlling the outer state
    /// </summary>
    protected float initialLife;
    protected Vector3 initialPosition;
    protected Transform parentPoint;
    /// <summary>
    /// Init replaces this with every Collider2D on this GameObject, so values set in the Inspector
    /// are overwritten.
    /// </summary>
    public Collider2D[] colliders;

    /// <summary>
    ///Properties
    /// </summary>
    public Collider2D[]Colliders{get{ return colliders;}}
    public float LifeValue { get { return life; } }
    public bool IsInvulnerable { get; set; }
    public Vector3 InitialPosition { get { return initialPosition; } }
    public bool IsResurected { get { return isResurected; } }
    public bool IsKilledByWeapon { get { return isKilledByWeapon; } }
    public bool CanBeDamaged { get; set; }

    //State Machine
    protected abstract void CreateStateMachine();
    protected abstract void SetInitialState(SpawnPoint spawnPoint);

    //PRIVATE VARS
    bool isKilledByWeapon;
    /// <summary>
    /// Starts true and is cleared only by Kill. Resurrect sets it back.
    /// </summary>
    bool isResurected = true;

#region INIT

    /// <summary>
    /// This method makes sure that the object is properly set upon instantiation
    /// In the Enemy spawner all the models came without scripts so that we addcomponent them 
    /// at runtime later, that is why all these methods are here for preparing the enemy before its use
    /// </summary>
    public virtual void Init(GamePlayManager gameplayManager , SpawnPoint spawnPoint)
    {
        //Saving CharacterBase vars
        base.Init(gameplayManager);

        //Disable and/or Enable colliders to properly set up From State
        colliders = GetComponents<Collider2D>();

        //Setup Default Values and savevars
        InitHealth();
        // Saved once so Resurrect can reparent to the same spawn parent before restoring the local
        // position.
        parentPoint = transform.parent;

        //Setup State Machines 
        CreateStateMachine();
        // Special behavior states are added after the subclass's own states, so they come after
        // them in the state machine.
        specialBehavior.AddStatesToStateMachine(stateMachine, this);

        //Enable Attack Common Var
        CanBeDamaged = true;

        //Set the initial state for the stateMachine
        if (spawnPoint != null)
        {
            // With a spawn point, the subclass picks its entry state from the spawn side. The
            // swarm list is not touched on this path.
            this.spawnPoint = spawnPoint;
            this.initialPosition = spawnPoint.Position;
            SetInitialState(spawnPoint);
        }
        else
        {
            // Without one, a point is taken from the camera's spawn points and passed to
            // SetCustomState, which does nothing unless a subclass overrides it. Only this path
            // registers the enemy with the swarm.
            spawnPoint = gameplayManager.CameraManager.SpawnPoints.GetRandomPointBasedOnLevelSetup();
            this.initialPosition = spawnPoint.Position;
            SetCustomState(spawnPoint);

            // The Contains check stops the same enemy being registered twice when Init runs on it
            // again.
            if (gameplayManager.SwarmManager != null && !gameplayManager.SwarmManager.ActiveEntities.Contains(this))
            {
                gameplayManager.SwarmManager.ActiveEntities.Add(this);
            }
        }
    }
    

    /// <summary>
    /// Each call adds a new SpecialWeaponsFeedback component and points specialFX at it.
    /// </summary>
    public void InitWeaponEffects(List<string> weapons)
    {
        //this method is not added on the wheel prefabs so we are adding it in runtime
        specialFX = gameObject.AddComponent<SpecialWeaponsFeedback>();
        if (specialFX != null)
        {
            specialFX.Init(weapons);
        }
    }

    public void InitHealth()
    {
        // The current life becomes the value Resurrect goes back to, so life must hold the full
        // amount before this runs.
        initialLife = life;

        //EnemyUI
        if (enemyUI == null || enemyUI.healthBar == null)
        {
            // AddEnemyUI calls InitHealth again once the UI exists, so the health bar is
            // initialised there and once more below. For chickens it adds nothing and enemyUI
            // stays null.
            AddEnemyUI(this);
        }
        if (enemyUI != null && enemyUI.healthBar != null)
        {
            enemyUI.healthBar.InitHealth(life);
        }
    }

#endregion

#region PUBLIC METHODS

    /// <summary>
    /// This is the entry on EnemyBehaviour it gets all the information about an ataack and the Target
    /// the default Target is Player
    /// </summary>
    public virtual void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        // Hits are ignored while inactive, while invulnerable (Kill sets this), or while turned
        // dwarf. Any source ID other than the three below is ignored too.
        if (isActive && !IsInvulnerable && !this.specialBehavior.TurnDwarfState.hasTurnedDwarf)
        {
            if (ID == CanDamageID.ID.Player || ID == CanDamageID.ID.Trap || ID == CanDamageID.ID.Enemy)
            {
                // A hit breaks an ongoing charge before the damage is applied.
                if (this.stateMachine.CurrentState is EnemyChargingState)
                {
                    EnemyChargingState state = this.stateMachine.CurrentState as EnemyChargingState;
                    state.Interupted = true;
                }

                // The modifier applies only when the list names this enemy's characterID or
                // ALL_ENEMIES. A null list means plain damage.
                if (ModifierTarget != null && (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES)))
                {
                    float damageWithModifier = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                    TakeDamage(damageWithModifier, DamageType);
                }
                else
                {
                    TakeDamage(DamageValue, DamageType);
                }

                // Swarming enemies ask for aggro after every accepted hit, including one that
                // killed them.
                if (this.SwarmStatus == SwarmStatus.SWARMING)
                {
                    Eve.TriggerEvent(new E_EnemyRequestsAgro(this, Aggro.GET));
                }
            }

        }
    }

    public virtual void Kill()
    {     
        // Marked inactive and invulnerable first, so further OnHit calls are dropped while the
        // death plays out.
        isActive = false;
        IsInvulnerable = true;

        Eve.TriggerEvent(new E_EnemyDied(this));

        Player player = gameplayManager.PlayerManager.Player as Player;

        // This matches only when Name is exactly this string.
        if (CameraOverlayEffects.CatIsOnCamera && Name == "Crazy Cat Lady")
        {
            gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("B35");
        }

        if (PlayerManager.IsTransformationOn)
        {
            gameplayManager.GameManager.missionManager.KillEnemiesInBeastMode();
        }

        if (player != null && player.weaponManager.CurrentWeapon != null)
        {
            gameplayManager.GameManager.missionManager.KillEnemies(player.weaponManager.CurrentWeapon.weaponType);
        }

        //for mission: when player is on low health
        if (player != null)
        {
            gameplayManager.GameManager.missionManager.KillEnemiesInLowHealth(player.LifeValue, player.initialHealth);
        }

        if (enemyUI != null)
        {
            enemyUI.ActivateUI(false);
            if (enemyUI.chargeWarning != null)
            {
                enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.BREAK);
            }
        }

        // Cleared last. Resurrect sets it back.
        isResurected = false;
    }

    public void BackToDecide()
    {
        // A SwarmDecision state must be registered. Every brain here adds one except CreeperBrain.
        stateMachine.SetState<SwarmDecision>();
    }

    //use for lock and release
    public void ToggleColliders(bool state)
    {
        // Relies on colliders having been filled by Init.
        foreach (var collider in colliders)
        {
            collider.enabled = state;
        }
    }

    /// <summary>
    /// Resetting settings to enable polling 
    /// </summary>
    public virtual void Resurrect()
    {
        // Skipped when Init never ran, since the state machine is created there.
        if (stateMachine != null)
        {
            //Reset the enemy's vars after the its status and move it into position
            life = initialLife;

            // if the ui hasnt been reseted by the ui itself force set to active
            if (enemyUI != null)
            {
               
                // The health bar is assumed to exist whenever enemyUI does.
                enemyUI.ActivateUI(true);
                enemyUI.healthBar.UpdateHealth(life);
            }

            IsInvulnerable = false;

            // Reparent before setting localPosition, because initialPosition is applied relative
            // to the parent saved in Init.
            transform.SetParent(parentPoint);
            transform.localPosition = initialPosition;

            // Stays inactive here. GameStarted sets it true again.
            isActive = false;
            isResurected = true;

            stateMachine.ChangeState<EnemyIdleState>();
        }       
    }

    

    public virtual void TakeDamage(float value, DamageType damageType)
    {
        // Transformation mode overrides CanBeDamaged.
        if (CanBeDamaged || PlayerManager.IsTransformationOn)
        {
            life -= value;

            // Life reaching exactly 0 counts as a death.
            if (life > 0)
            {
                //REACTION BEHAVIOR
                switch (damageType)
                {
                    //For Normal damage we should enact a regular behavior
                    case DamageType.NORMAL:
                        stateMachine.ChangeState<EnemyDamageState>();
                        break;
                    // Both types make a second call as NORMAL, which subtracts value again: life
                    // 10, value 3 gives 7, then 4. The second call can take the death branch.
                    case DamageType.DOUBLE_DAMAGE:
                    case DamageType.FLIP_KICK:
                        TakeDamage(value, DamageType.NORMAL); //delegating the attack back to Normal damage
                        break;
                    /*We are only using this on weapons at the moment, 
                     *but there could be other spell/terrain/interactions that we 
                     *would like to do this instead of triggering a Damage
                     */
                    case DamageType.CHARGE_ATTACK:
                        // Knock-back replaces the normal damage reaction.
                        stateMachine.ChangeState<EnemyKnockBack>();
                        break;
                    // Kill is called directly, so the kill counters and
                    // Event_Enemy_Died_By_Damage_Type below are skipped.
                    case DamageType.DROWN:
                        //if its killed due to drowning then the player wont gain any xp
                        Kill();
                        break;
                    // Any other type is handled by specialBehavior.
                    default:
                        //SpecialBehaviors
                        specialBehavior.ChangeState(stateMachine, damageType, this);
                        break;
                }
            }
            else
            {
                //HERE IS WHERE YOU DEATH -  Remove life completely prevnts the weird instance of looting from 
                //multiple enemies if you kill them too fast 

                //Interested if only takes in account normal damage
                var player = gameplayManager.PlayerManager.Player as Player;
                // Only NORMAL and CHARGE_ATTACK kills count toward these mission counters.
                if (damageType == DamageType.NORMAL)
                {
                    gameplayManager.GameManager.missionManager.killedEnemyCounter++;
                }
                else if (damageType == DamageType.CHARGE_ATTACK)
                {
                    gameplayManager.GameManager.missionManager.chargeAttackKilledEnemyCounter++;
                }

                // This counter is raised only outside transformation mode, while isKilledByWeapon
                // below ignores the mode.
                if (!PlayerManager.IsTransformationOn && player != null && player.weaponManager.CurrentWeapon != null)
                {
                    gameplayManager.GameManager.missionManager.killEnemiesWithWeapon++;
                }

                //for mission kill enemies with weapon
                if (player != null && player.weaponManager.CurrentWeapon != null)
                {
                    isKilledByWeapon = true;
                }

                // Raised before the switch to EnemyDeadState.
                if (Event_Enemy_Died_By_Damage_Type != null)
                {
                    Event_Enemy_Died_By_Damage_Type(this, damageType);
                }

                stateMachine.ChangeState<EnemyDeadState>();
                // Set to 0 after the state change, so the health bar shows 0 and not a negative
                // value.
                life = 0;
            }

            // Runs after every accepted hit, the recursive ones included.
            if (enemyUI != null)
            {
                enemyUI.healthBar.UpdateHealth(life);
            }
        }
    }

#endregion

#region CHAR_BASE

    /// <summary>
    /// Resumes the animation that GameLost paused.
    /// </summary>
    protected override void GameStarted()
    {
        isActive = true;
        animator.PauseAnimation(false);
    }

    protected override void GameCompleted()
    {
        // Unlike GameLost, this leaves the animator running.
        isActive = false;
    }

    protected override void GameLost()
    {
        isActive = false;
        animator.PauseAnimation(true);
    }

    #endregion

    #region OVERRIDE FROM CHILDREN CLASSES WHERE NEEDED

    /// <summary>
    /// Called only from Init, and only when no spawn point was given.
    /// </summary>
    protected virtual void SetCustomState(SpawnPoint spawnPoint)
    {

    }

    #endregion

    //SETTING UP THE UPPER DECORATION OF THE ENEMY
    void AddEnemyUI(EnemyBase spawnedEnemy)
    {
        // Chickens get no decoration, so enemyUI stays null for them. This runs during base Init,
        // before any subclass assigns Name, so it sees the Inspector value.
        if (spawnedEnemy.Name == "Chicken Gold" || spawnedEnemy.Name == "Chicken Normal")
        {
            return;
        }

        // The prefab must exist at this Resources path. It is loaded on every call.
        GameObject healthBarGO = Instantiate(Resources.Load<GameObject>("Prefabs/Game/EnemyDecorations"));

        spawnedEnemy.enemyUI = healthBarGO.GetComponentInChildren<EnemyUI>();

        healthBarGO.transform.SetParent(spawnedEnemy.transform);
        Transform healthBarAdjustPosition = spawnedEnemy.transform.FindChild("UI Point");

        //SETTING THE POSITION OF THE ENEMY UI
        if (healthBarAdjustPosition != null)
        {
            // Local position is zeroed first, then the world position is set, so the UI lands on
            // the UI Point child while staying parented to the enemy.
            healthBarGO.transform.localPosition = Vector3.zero;
            healthBarGO.transform.position = healthBarAdjustPosition.position;
        }
        else
        {
            // Without a UI Point child, the UI sits 1.5 units above the enemy's origin in local
            // space.
            healthBarGO.transform.localPosition = new Vector3(0, 1.5f, 0);
        }

        spawnedEnemy.InitHealth();

        // The prefab must contain a Person Zapped child. FindChild returns null otherwise and this
        // line throws.
        spawnedEnemy.specialBehavior.ElectrifiedState.electrified = healthBarGO.transform.FindChild("Person Zapped").gameObject;
    }
}
