/*
 * The Prof. Probe boss: it holds the life value, the health bar and a six-state state machine, and
 * takes all damage through Damage. Init wires up the cattle guard and animator, records the
 * starting life and builds the state machine, which starts in ProffesorProbInitGoIn. The
 * game-start callback then turns the controls on and moves to ProffesorLaunchMissiles. Each hit
 * updates the bar and lets the phase check pick a state, then either reacts by damage type or ends
 * the fight at zero life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProffesorProbe : BossBase
{
	public float life;
	
	public WarningCountDown warningCountDown;
	public ProffesorChairError chairError;
	public ProffesorLaunchMissiles launchMissilesState;
	public ProffesorProbInitGoIn GoToPoint;
	public ProffesorGoOutAndIn GoOutAndIn;
	public ProffesorGoOutOfTheScreen GoOutOfScreen;
	public ProffesorDecision decision;

	public AudioPrefab[] audioPrefabs;
	public Range[] randomAudioRanges;

	private ProffesorProbeAnimator probeAnimator;
	
	public bool hasPlayedOuch;

	public ProffesorProbeAnimator ProbeAnimator {get{return probeAnimator;}}

	public ProbeCattleGuard cattleguard;

	public enum AudioType {MOVE, VO, ROCKETS}

    private float initialHealth;

    public override void Init(GamePlayManager gameplayManager)
	{
		base.Init(gameplayManager);
		cattleguard.Init(this);
		probeAnimator = GetComponentInChildren<ProffesorProbeAnimator>();
		probeAnimator.Init(gameplayManager.PlayerManager.Player);

		
		SpawnHealthBar();
        // Recorded before any damage, because ChangePhaseCheck compares the current life with this
        // starting value.
        initialHealth = life;
		CreateStateMachine();

		BossName = "Prof. Probe";
		bosshealthBar.SetBossName(BossName,life);
	}

	protected override void IntroStarted()
	{
		isActive = true;
	}

	protected override void GameStarted()
	{
		
		// After a skipped intro, activation and the start of the fight wait one second; otherwise
		// isActive was already set when the intro started.
		if(HasSkippedIntro)
		{
			StartCoroutine(GameStartedSkippedIntro());
		}
		else
		{
			DoGameStarted();
		}
	}

	private IEnumerator GameStartedSkippedIntro()
	{
		yield return new WaitForSeconds(1);
		isActive = true;
		DoGameStarted();
	}

	protected override void GameIsPaused(bool paused, bool playerIsPaused)
	{
		base.GameIsPaused (paused,playerIsPaused);
		warningCountDown.Pause (paused);
	}

	

	protected override void GameCompleted()
	{
		isActive = false;
	}

	protected override void GameLost()
	{
		isActive = false;
		animator.PauseAnimation (true);
	}



	public void Damage(float value,DamageType damageType)
	{
		life -= value;
		bosshealthBar.UpdateHealth(life);

		// Phase handling runs before the damage-type reaction, so an explosion hit still ends in
		// ProffesorChairError even if PhaseChange has just chosen another state.
		ChangePhaseCheck(life, initialHealth);
		PhaseChange();

		if (life > 0) 
		{
			
			// The voice line plays only on the first hit that leaves the boss alive, since this
			// class does not reset hasPlayedOuch.
			if(!hasPlayedOuch)
			{
				hasPlayedOuch = true;
				gameplayManager.GameManager.soundManager.PlayFXSound(GetAudio(AudioType.VO),false);
			}
			if(damageType == DamageType.NORMAL || damageType == DamageType.CHARGE_ATTACK)
			{
				probeAnimator.EngineFlash();
			}
			else if(damageType == DamageType.EXPLOSION)
			{
				stateMachine.ChangeState<ProffesorChairError>();
			}
		}
		else 
		{
			bosshealthBar.Activate(false);
			Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
            if (gameplayManager.PlayerManager.Player is Player)
            {
                var player = gameplayManager.PlayerManager.Player as Player;
                // Mission C1 is checked only when the player is a Player that still has its full
                // starting life when the boss dies.
                if (player.LifeValue == player.initialHealth)
                {
                    gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("C1");
                }
            }
			isActive = false;
			BossDied (this);
		}
	}

	public void Deactivate()
	{
		probeAnimator.Dead();
		warningCountDown.DeactivateAnim();
	}

	private void DoGameStarted()
	{
		Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
		stateMachine.ChangeState<ProffesorLaunchMissiles>();
	}

	public AudioPrefab GetAudio(AudioType type)
	{
		// randomAudioRanges is indexed by the enum's position (MOVE 0, VO 1, ROCKETS 2). Integer
		// Random.Range excludes max, so a range of 3 to 6 picks prefab 3, 4 or 5.
		Range range = randomAudioRanges [(int)type];
		int index = Random.Range (range.min, range.max);
		return audioPrefabs[index];
	}

	private void PhaseChange()
	{
		// Entering phase 3 while in chair error leads to ProffesorGoOutAndIn; any other phase
		// change leads to ProffesorDecision.
		if(currentPhase != phaseChanged && phaseChanged == BossPhases.PHASE_3)
		{
			
			if(stateMachine.CurrentState is ProffesorChairError)
			{
				stateMachine.ChangeState<ProffesorGoOutAndIn>();
				return;
			}
		}

		if(currentPhase != phaseChanged)
		{
			stateMachine.ChangeState<ProffesorDecision> ();
		}
	}
	
	

	void CreateStateMachine()
	{
		stateMachine = new StateMachine ();

		// Each state gets the name of the state it moves to next, and decision gets two. Every
		// state is initialised and added before SetState picks the first one.
		GoToPoint.Init(stateMachine, this,"ProffesorDecision");
		launchMissilesState.Init(stateMachine,this,"ProffesorChairError");
		chairError.Init (stateMachine, this,"ProffesorDecision");
		GoOutAndIn.Init (stateMachine, this, "ProffesorDecision");
		GoOutOfScreen.Init (stateMachine, this, "ProffesorProbInitGoIn");
		decision.Init (stateMachine, this, "ProffesorLaunchMissiles", "ProffesorGoOutOfTheScreen");

		stateMachine.AddState<ProffesorProbInitGoIn> (GoToPoint);
		stateMachine.AddState<ProffesorLaunchMissiles> (launchMissilesState);
		stateMachine.AddState<ProffesorChairError> (chairError);
		stateMachine.AddState<ProffesorGoOutOfTheScreen>(GoOutOfScreen);
		stateMachine.AddState<ProffesorDecision> (decision);
		stateMachine.AddState<ProffesorGoOutAndIn> (GoOutAndIn);

		stateMachine.SetState<ProffesorProbInitGoIn> ();
	}
}
