/*
 * Drives the sewer boss: it holds the boss's health, builds a six-state machine and handles damage
 * in both directions. The states move the boss between deciding, chasing, bobbing, lying down,
 * returning to its throne and flushing. Player hits reduce life only while CanBeDamaged is set,
 * which the down state controls, and each hit updates the health bar, runs the phase check and may
 * send the boss to the throne. While the boss stands, a player circle collider that stays in its
 * trigger for damageDelay seconds takes a hit. At zero life an outro dialog plays, then the throne
 * state calls Die, and a second dialog follows after the level's round-end delay.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class PoopyPie : BossBase, IBossCanBeDamaged {

    /// <summary>
    /// Current health. It starts as the configured maximum, which Init copies into initialHealth,
    /// and it can drop below zero.
    /// </summary>
    public float life;

    public CanDamageID.ID _ownerId = CanDamageID.ID.PLAYER;
    public DamageType _damageType;
    public float _damageValue = 25f;

    /// <summary>
    /// Seconds the player must stay in contact before each contact hit.
    /// </summary>
    public float damageDelay = 3f;

    public GameObject toot;
    public Collider2D collider2d;
    public GameObject redArea;

    public PoopyPieChangesPoopy changePoopyWait;
    public PoopyPieChasePlayer chasePlayer;
    public PoopyPieMoveUpDown moveUpDown;
    public PoopyIsDownState isdown;
    public PoopyPieGoToThrone goToThrone;
    public PoopyPieDecision decision;

    float initialHealth;
	/// <summary>
	/// Game time of the player's entry or of the last contact hit, pushed forward by each paused
	/// span.
	/// </summary>
	float startTime;
    /// <summary>
    /// Time.time when the game was last paused, used on resume to shift startTime.
    /// </summary>
    float pauseTime;

    public bool CanBeDamaged {
        get;
        set;
    }

    public DamageType DamageType {
        get {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId {
        get {
            return _ownerId;
        }
    }

    public float DamageValue {
        get {
            return _damageValue;
        }
    }

    public float LifeValue {
        get {
            return life;
        }
    }

	void OnTriggerEnter2D (Collider2D other)
	{
		// Contact only counts the player's circle collider, and never while the boss is lying
		// down. Entry restarts the wait.
		if (other.tag == "Player" && !(stateMachine.CurrentState is PoopyIsDownState) && other is CircleCollider2D) {
			startTime = Time.time;
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (!GamePlayManager.GameIsPaused && other.tag == "Player" && !(stateMachine.CurrentState is PoopyIsDownState) && other is CircleCollider2D) {
			// With damageDelay = 3, a player who enters at 10 s is hit at 13 s, then at 16 s and
			// so on while contact lasts.
			if (Time.time - startTime >= damageDelay) {
				IDamageable iDamageable = other.GetComponent (typeof(IDamageable)) as IDamageable;

				if (iDamageable != null) {
					iDamageable.OnHit (_ownerId, _damageValue, _damageType, 0f, null);
					startTime = Time.time;
				}
			}
		}
	}


    /// <summary>
    /// Records the starting health and builds the state machine, which starts in the decision
    /// state. It registers the boss with the swarm manager and keeps the red area and its collider
    /// off until the round starts.
    /// </summary>
    public override void Init (GamePlayManager gameplayManager)
    {
        base.Init (gameplayManager);

        BossName = "Poopy Pie";

        initialHealth = life;

        direction = Vector3.left;

        CreateStateMachine ();

        // The Contains check keeps a repeated Init from adding the boss twice.
        if (!gameplayManager.SwarmManager.ActiveEntities.Contains (this)) {
            gameplayManager.SwarmManager.ActiveEntities.Add (this);
        }

        ActivateRedArea (false);
    }

    /// <summary>
    /// Called by the throne state once life is gone and the boss has arrived. It stops activity,
    /// hides the toot object and the floating body, and hands the death animation to the sitting
    /// figure.
    /// </summary>
    public void Die ()
    {
        isActive = false;
        toot.gameObject.SetActive (false); 

        changePoopyWait.sittingPoopyPie.Die ();
        changePoopyWait.bodyGroup.SetActive (false);
    }

	public void OnHit (CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
	{
		// Only hits owned by the player count, and only while CanBeDamaged is true.
		if (CanBeDamaged && ID == CanDamageID.ID.PLAYER) {
			if (ModifierTarget != null) {
				// The modifier applies only when the target list names this character, all enemies
				// or bosses. Otherwise, including a null list, the raw value is used.
				if (ModifierTarget.Contains (characterID) || ModifierTarget.Contains (CharacterID.ALL_ENEMIES) || ModifierTarget.Contains (CharacterID.BOSSES)) {
					
					float damage = AIHelper.IncreaseDamage (DamageValue, DamageModifier);

					Damage (damage, DamageType);
					return;
				}
			}
			Damage (DamageValue, DamageType);
		}
	}

    public void ActivateRedArea (bool state)
    {
        collider2d.enabled = state;
        redArea.SetActive (state);
    }

    /// <summary>
    /// Round start shows the health bar with the boss name, resumes animation and turns on the toot
    /// object and the red damage area.
    /// </summary>
    protected override void GameStarted ()
    {
        SpawnHealthBar ();

        bosshealthBar.SetBossName (BossName, life);

        isActive = true;
        animator.PauseAnimation (false);

        if (toot != null) {

            if (!toot.activeSelf) {
                toot.gameObject.SetActive (true);
            }

        }

        ActivateRedArea (true);
    }

    protected override void GameIsPaused (bool paused, bool playerIsPaused)
    {
        base.GameIsPaused (paused, playerIsPaused);

        if (paused) {
            pauseTime = Time.time;
        } else {
			// Shifting startTime by the paused span keeps pause time from counting toward
			// damageDelay. For example, a pause at 20 s that ends at 25 s moves a startTime of 18
			// s to 23 s.
			startTime += Time.time - pauseTime;
		}

        isdown.countDown.Pause (paused);
    }

    protected override void GameCompleted ()
    {
		isActive = false;
    }

    protected override void GameLost ()
    {
		isActive = false;
        animator.PauseAnimation (true);
    }

    /// <summary>
    /// The phase check and PhaseChange run on every hit, including the killing one, before the
    /// death branch.
    /// </summary>
    void Damage (float value, DamageType damageType)
    {
        life -= value;
        bosshealthBar.UpdateHealth (life);

        ChangePhaseCheck (life, initialHealth);
        PhaseChange ();

        if (life > 0) {
            animator.SetTrigger (PoopyPieAnimator.damage);
        }

        if (life <= 0) {
			if (gameplayManager.PlayerManager.Player is Player) {
				
				Player player = gameplayManager.PlayerManager.Player as Player;

				// Mission C1 is checked only when the player object is a Player and its life still
				// equals its initial health.
				if (player.LifeValue == player.initialHealth) {
					GameManager.Instance.missionsLoader.CheckIfMissionIsCompleted ("C1");
				}			
			}		

            bosshealthBar.Activate (false);
            StartOutro ();
        }


    }

    void StartOutro ()
    {
        // ShowEnding reacts to the first dialog completion of any id and then unsubscribes itself,
        // so it runs once per outro.
        UIDialogs.Event_DialogWithIdCompleted += ShowEnding;
        UIDialogs.Instance.StartDialog ("SEWERS_BOSS_OUTRO_PART_1");
    }

    void ShowEnding (string whatever)
    {
        UIDialogs.Event_DialogWithIdCompleted -= ShowEnding;
        // Because life is at or below zero, the throne state calls Die on arrival instead of
        // moving on.
        stateMachine.ChangeState<PoopyPieGoToThrone> ();

        StartCoroutine (RoundEnded (gameplayManager.LevelInfo.roundEndDelay));
    }

    void PhaseChange ()
    {
        if (currentPhase != phaseChanged) {
            stateMachine.ChangeState<PoopyPieGoToThrone> ();
        }
    }

    /// <summary>
    /// Each Init names the follow-up state. Decision picks chase or up-down, both of those end in
    /// the down state, and the down state returns to decision. The throne leads to the flush state,
    /// which leads back to decision.
    /// </summary>
    void CreateStateMachine ()
    {
        stateMachine = new StateMachine ();

        changePoopyWait.Init (stateMachine, this, "PoopyPieDecision");
        decision.Init (stateMachine, this, "PoopyPieChasePlayer", "PoopyPieMoveUpDown");
        chasePlayer.Init (stateMachine, this, "PoopyIsDownState");
        moveUpDown.Init (stateMachine, this, "PoopyIsDownState");
        isdown.Init (stateMachine, this, "PoopyPieDecision");
        goToThrone.Init (stateMachine, this, "PoopyPieChangesPoopy");

        stateMachine.AddState<PoopyPieMoveUpDown> (moveUpDown);
        stateMachine.AddState<PoopyPieChasePlayer> (chasePlayer);
        stateMachine.AddState<PoopyIsDownState> (isdown);
        stateMachine.AddState<PoopyPieDecision> (decision);
        stateMachine.AddState<PoopyPieChangesPoopy> (changePoopyWait);
        stateMachine.AddState<PoopyPieGoToThrone> (goToThrone);

        stateMachine.SetState<PoopyPieDecision> ();
    }

    /// <summary>
    /// Waits the given seconds, then starts the second outro dialog.
    /// </summary>
    protected IEnumerator RoundEnded (float time)
    {
        yield return new WaitForSeconds (time);

        UIDialogs.Instance.StartDialog ("SEWERS_BOSS_OUTRO_PART_2");
    }


}

/// <summary>
/// Trigger names used on the boss's AnimatorBase by the down and throne states.
/// </summary>
public class FloatingPoopyPieAnimator : AnimatorBase {

    public const string damage = "Damage";
    public const string getUp = "GetUp";
    public const string fall = "Fall";
    public const string fireball = "Spit";
}
