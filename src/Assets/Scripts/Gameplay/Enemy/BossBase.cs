/*
 * Base for bosses: tracks the health-based phase, keeps the spawned health bar and broadcasts
 * death through a static delegate. The alias lets other files name BossPhases without the class
 * prefix.
 */
global using BossPhases = BossBase.BossPhases;
using UnityEngine;

public class BossBase : CharacterEntity, IAddGameplayManager
{
	public delegate void BossDelegate(BossBase bossBase);
	public static BossDelegate OnBossDied;

	public enum BossPhases
	{
		PHASE_1,
		PHASE_2,
		PHASE_3,
		PHASE_4,
		NONE
	}

	protected BossPhases currentPhase;
	protected BossPhases phaseChanged;

	public BossPhases CurrentPhase { get { return currentPhase; } }
	public BossPhases ChangedPhase { get { return phaseChanged; } }

	public string BossName;

	protected UIBossHealthBar bosshealthBar;
	public UIBossHealthBar HealthBar 
	{ 
		get { return bosshealthBar; } 
	}

	public bool HasSkippedIntro = false;

    public void BossDied(BossBase boss)
    {
        if(OnBossDied != null)
            OnBossDied(this);
    }

	public virtual void ChangePhaseCheck(float life, float initialHealth)
	{
		// The previous result moves into currentPhase before the new one is computed, so callers
		// can spot a transition when the two differ. The thresholds are exclusive: with 100
		// initial health, life 75 gives PHASE_2 and life 25 gives PHASE_4.
		currentPhase = phaseChanged;
		if (life > initialHealth * 0.75f) 
		{
			phaseChanged = BossPhases.PHASE_1;
		} else if (life > initialHealth  * 0.5f) 
		{
			phaseChanged = BossPhases.PHASE_2;
		} else if (life > initialHealth  * 0.25f) 
		{
			phaseChanged = BossPhases.PHASE_3;
		} else 
		{
			phaseChanged = BossPhases.PHASE_4;
		}
	}

	protected void SpawnHealthBar()
	{
		UIBossHealthBar prefab = Resources.Load<UIBossHealthBar> ("Prefabs/Boss Health");	
		bosshealthBar = Instantiate (prefab);
	}
}
