/*
 * Runs the enemies of a level as waves, with each enemy of the current wave held in an attacking,
 * swarming or pending list. InitializeEnemy cuts the level's enemy list into waves at null
 * entries. It then assigns list roles by swarmMode: LEVEL starts the first wave and holds later
 * waves back, and BOSSLEVEL sets every enemy attacking. Eve events drive the rest: deaths refill
 * attackers or end the wave, agro requests swap attackers, and Update opens the next wave after
 * wavePause. The current wave is the static Wave.Index. OnDisable and RoundEnded reset it, and
 * Init must run before InitializeEnemy so the listeners and gamePlayManager exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SwarmManager : MonoBehaviour, EventListener
{
	//CONST
	private const int aggroEnemies = 3;
	private const int swarmingEnemies = 1;

	//DELEGATES
	public delegate void EnemyDiedDelegate(EnemyBase enemy);
	/// <summary>
	/// Static and shared by all managers; RemoveEnemy invokes it with the enemy after calling
	/// Destroy on it.
	/// </summary>
	public static EnemyDiedDelegate Event_EnemyRemovedFromSwarmManager;

	//PUBLIC
	public float wavePause;
	public SwarmMode swarmMode;

	//PRIVATE
	private bool waveEnded;
	private float timer = 0;
	/// <summary>
	/// Flat list of every non-null level enemy across all waves, rebuilt by SeperateEnemiesToWaves
	/// and used by EquipWeapons.
	/// </summary>
	private List<EnemyBase> allEntities;
	private GamePlayManager gamePlayManager;

	public List<Entity> ActiveEntities = new List<Entity>();
	public List<EnemyBase> ChargingEnemies = new List<EnemyBase>();
	public List<Wave> Waves = new List<Wave>();

	/// <summary>
	/// Reads the current wave through the static Wave.Index, so Waves must hold that index; after
	/// ClearScene empties Waves, reading this throws.
	/// </summary>
	public List<EnemyBase> SwarmingEnemies {
		get {
			return Waves [Wave.Index].swarmingList;
		}
	}

	public List<EnemyBase> AttackingEnemies {
		get {
			return Waves [Wave.Index].attackingList;
		}
	}

	private void OnEnable ()
	{
		BossBase.OnBossDied += OnBossDied;
	}

	private void Update ()
	{
		if (!GamePlayManager.GameIsPaused) {
			// Pausing stops the timer, so time spent paused does not count toward wavePause.
			if (waveEnded) {
				timer += Time.deltaTime;
				if (timer > wavePause) {
					// The index is advanced first, so the UI receives the new wave's 1-based
					// number, e.g. 2 of 3 after the first wave.
					Wave.Index++;
					Eve.TriggerEvent (new E_WaveUIUpdate (Wave.Index + 1, Waves.Count));
					NextEnemies ();
					waveEnded = false;
					timer = 0;
				}
			}
		}
	}

	private void OnDisable ()
	{
		Wave.Index = 0;
		BossBase.OnBossDied -= OnBossDied;
	}

	/// <summary>
	/// Registers the event handlers; a LevelInfo, when present, replaces the inspector's swarmMode.
	/// </summary>
	public void Init (GamePlayManager gamePlayManager)
	{
		this.gamePlayManager = gamePlayManager;
		Eve.Listen<E_EnemyDied> (EnemyDied, this);
		Eve.Listen<E_EnemyRequestsAgro> (RequestPermision, this);
		Eve.Listen<E_RoundState> (RoundCompleted, this);
		Eve.Listen<E_GameplayInitWeapons> (EquipWeapons, this);
		if (gamePlayManager.LevelInfo != null) {
			swarmMode = gamePlayManager.LevelInfo.swarmMode;
		}
	}

	public void InitializeEnemy (List<EnemyBase> levelEntities)
	{
		// Waves are appended to the existing list, so any earlier waves stay unless ClearScene ran
		// first.
		SeperateEnemiesToWaves (levelEntities);

		switch (swarmMode) {
		case SwarmMode.LEVEL:
			LevelMode ();
			break;
		case SwarmMode.BOSSLEVEL:
			LevelBossMode ();
			break;
		// Other modes, such as CHALLENGES, leave every enemy out of the attacking, swarming and
		// pending lists.
		default:
			break;
		}
	}

	/// <summary>
	/// Puts an enemy straight into the current wave's attacking list without checking it against
	/// aggroEnemies; ActiveEntities is kept free of duplicates.
	/// </summary>
	public void AddEnemyOnAgroList (EnemyBase enemy)
	{
		enemy.gameObject.SetActive (true);
		enemy.isActive = true;
		enemy.SwarmStatus = SwarmStatus.ATTACKING;
		Waves [Wave.Index].attackingList.Add (enemy);
		if (!ActiveEntities.Contains (enemy)) {
			ActiveEntities.Add (enemy);
		}
	}

	public void FromSwarmingToAgro (EnemyBase enemyGetAgro)
	{
		if (enemyGetAgro != null) {
			enemyGetAgro.SwarmStatus = SwarmStatus.ATTACKING;
			enemyGetAgro.isActive = true;
			Waves [Wave.Index].attackingList.Add (enemyGetAgro);
			if (Waves [Wave.Index].swarmingList.Contains (enemyGetAgro)) {
				Waves [Wave.Index].swarmingList.Remove (enemyGetAgro);
			}
			if (!ActiveEntities.Contains (enemyGetAgro)) {
				ActiveEntities.Add (enemyGetAgro);
			}
		}
	}

	/// <summary>
	/// Destroys every active entity and all list members of each wave, clears the mission kill
	/// list, and then empties the collections. After this call, Waves is empty until
	/// InitializeEnemy runs again.
	/// </summary>
	public void ClearScene ()
	{
		//Destroy All the Active Entities
		for (int i = 0; i < ActiveEntities.Count; i++) {
			if (ActiveEntities [i] != null) {
				Destroy (ActiveEntities [i].gameObject);
			}
		}

		for (int i = 0; i < Waves.Count; i++) {
			Waves [i].ClearAllEnemies ();
		}

		gamePlayManager.GameManager.missionManager.ClearKillList ();

		ActiveEntities.Clear ();
		ChargingEnemies.Clear ();
		Waves.Clear ();

	}

	/// <summary>
	/// Returns the enemy with the given status that lies farthest from the player. Distances 4 and
	/// 7 give the enemy at 7. The result is null if none match, and also if every match is at
	/// distance 0, because the test is a strict greater-than.
	/// </summary>
	private EnemyBase FindFarrestEnemy (SwarmStatus status, List<EnemyBase> enemies, PlayerBase player)
	{
		float currentDistance = 0;
		EnemyBase farrestEnemy = null;
		foreach (EnemyBase enemy in enemies) {
			if (enemy.SwarmStatus == status) {
				float distance = AIHelper.GetDistance (enemy.transform.position, player.transform.position);
				if (distance > currentDistance) {
					currentDistance = distance;
					farrestEnemy = enemy;
				}
			}
		}
		return farrestEnemy;
	}

	private void FromAgroToSwarming (EnemyBase enemyToRemoveAgro)
	{
		if (enemyToRemoveAgro != null) {
			enemyToRemoveAgro.isActive = true;
			enemyToRemoveAgro.SwarmStatus = SwarmStatus.SWARMING;
			Waves [Wave.Index].swarmingList.Add (enemyToRemoveAgro);
			if (Waves [Wave.Index].attackingList.Contains (enemyToRemoveAgro)) {
				Waves [Wave.Index].attackingList.Remove (enemyToRemoveAgro);
			}
		}
	}

	/// <summary>
	/// Brings a pending enemy back: resurrects it if needed, re-enables its GameObject, and moves
	/// it from pending to swarming.
	/// </summary>
	private void FromPendingToSwarming (EnemyBase enemyToSwarm)
	{
		if (enemyToSwarm != null) {
			if (!enemyToSwarm.IsResurected) {
				enemyToSwarm.Resurrect ();
			}
			enemyToSwarm.gameObject.SetActive (true);
			enemyToSwarm.isActive = true;
			enemyToSwarm.SwarmStatus = SwarmStatus.SWARMING;
			Waves [Wave.Index].swarmingList.Add (enemyToSwarm);
			if (!ActiveEntities.Contains (enemyToSwarm)) {
				ActiveEntities.Add (enemyToSwarm);
			}
			if (Waves [Wave.Index].pendingList.Contains (enemyToSwarm)) {
				Waves [Wave.Index].pendingList.Remove (enemyToSwarm);
			}
		}
	}

	/// <summary>
	/// Fills a newly opened wave. Take a wave with 5 pending enemies. Each of the three attacking
	/// calls moves pending[0] to swarming and then swarming[0] to attacking, which leaves 3
	/// attacking and 2 pending. The single swarming call then leaves 1 swarming and 1 pending.
	/// </summary>
	private void NextEnemies ()
	{
		//Reactivating entities
		for (int i = 0; i < aggroEnemies; i++) {
			NextEnemy (SwarmStatus.ATTACKING);
		}
		for (int i = 0; i < swarmingEnemies; i++) {
			NextEnemy (SwarmStatus.SWARMING);
		}
	}

	/// <summary>
	/// Both lists are taken from the front, so enemies move in their list order; in the attacking
	/// case, the enemy just moved out of pending can be the one promoted.
	/// </summary>
	private void NextEnemy (SwarmStatus status)
	{
		//Check if there is enemies in pending status
		if (status == SwarmStatus.SWARMING && Waves [Wave.Index].pendingList.Count > 0) {
			FromPendingToSwarming (Waves [Wave.Index].pendingList [0]);
		}

		if (status == SwarmStatus.ATTACKING) {
			//Check if there is enemies in pending status
			if (Waves [Wave.Index].pendingList.Count > 0) {
				FromPendingToSwarming (Waves [Wave.Index].pendingList [0]);
			}
			if (Waves [Wave.Index].swarmingList.Count > 0) {
				//Check if there is enemies in swarming status
				FromSwarmingToAgro (Waves [Wave.Index].swarmingList [0]);
			}
		}
	}

	/// <summary>
	/// Wave.RemoveDeadEnemy drops the enemy from the attacking, swarming and Enemies lists but not
	/// from pending. Unity's Destroy takes effect after the current frame, so listeners of the
	/// delegate still receive a usable reference.
	/// </summary>
	private void RemoveEnemy (EnemyBase enemy)
	{
		if (Waves != null && Waves.Count > 0) {
			Waves [Wave.Index].RemoveDeadEnemy (enemy);
		}
		if (ActiveEntities.Contains (enemy)) {
			ActiveEntities.Remove (enemy);
		}
		Destroy (enemy.gameObject);

		if (Event_EnemyRemovedFromSwarmManager != null)
			Event_EnemyRemovedFromSwarmManager.Invoke (enemy);
	}

	private void OnBossDied (BossBase boss)
	{
		if (ActiveEntities.Contains (boss)) {
			ActiveEntities.Remove (boss);
		}
	}

	#region EVENTS

	/// <summary>
	/// When an enemy asks to attack, the farthest attacker other than the requester is demoted to
	/// swarming. The requester is promoted only if attackers then number fewer than aggroEnemies.
	/// With 3 attackers, demoting one leaves 2, so the requester joins to make 3. If the requester
	/// is itself the farthest attacker, nothing changes.
	/// </summary>
	private void RequestPermision (BaseEvent bEvent)
	{
		E_EnemyRequestsAgro requestAgro = bEvent as E_EnemyRequestsAgro;
		if (Waves != null && Waves.Count > 0) {
			EnemyBase farrestEnemy = FindFarrestEnemy (SwarmStatus.ATTACKING, Waves [Wave.Index].attackingList, gamePlayManager.PlayerManager.Player);
			if (farrestEnemy != null && farrestEnemy != requestAgro.Enemy) {
				FromAgroToSwarming (farrestEnemy);
				if (Waves [Wave.Index].attackingList.Count < aggroEnemies) {
					FromSwarmingToAgro (requestAgro.Enemy);
				}
			}
		}
	}

	private void EnemyDied (BaseEvent bEvent)
	{
		// Lowered on every death; RoundCompleted resets it to 0.
		Puppet2D_GlobalControl.PuppetCount--;
		E_EnemyDied enemyDiedEvent = bEvent as E_EnemyDied;
		RemoveEnemy (enemyDiedEvent.enemy);

		//Next Pooling
		if (swarmMode == SwarmMode.LEVEL) {
			if (Waves != null && Waves.Count > 0) {
				//Check End Of A Wave
				if (Waves [Wave.Index].EnemyCount == 0) {
					//Check Level Completed
					if (Wave.Index != Waves.Count - 1) {
						waveEnded = true;
					} else {
						// The last wave ends the round only when all its lists are empty and no
						// CharacterEntity remains active; without a LevelInfo, the delay defaults
						// to 3 seconds.
						if (Waves [Wave.Index].pendingList.Count == 0 && Waves [Wave.Index].attackingList.Count == 0 &&
						    Waves [Wave.Index].swarmingList.Count == 0 && !IsThereActiveEnemies ()) {
							if (gamePlayManager.LevelInfo != null) {
								StartCoroutine (RoundEnded (gamePlayManager.LevelInfo.roundEndDelay));
							} else {
								StartCoroutine (RoundEnded (3f));
							}
						}
					}
				} else {
					// The wave still has enemies, so each death pulls one more pending or swarming
					// enemy toward attacking.
					NextEnemy (SwarmStatus.ATTACKING);
				}
			}
		} else if (swarmMode == SwarmMode.CHALLENGES) {
			//Check End Of A Wave
			if (Waves [Wave.Index].pendingList.Count == 0 && Waves [Wave.Index].attackingList.Count == 0 &&
			    Waves [Wave.Index].swarmingList.Count == 0 && !IsThereActiveEnemies ()) {
				StartCoroutine (RoundEnded (0));
			}
		}
	}

	private void RoundCompleted (BaseEvent bEvent)
	{
		// Reset on every round state, not only GAME_STARTED.
		Puppet2D_GlobalControl.PuppetCount = 0;
		E_RoundState roundCompleted = bEvent as E_RoundState;
		switch (roundCompleted.State) {
		case RoundState.GAME_STARTED:
			if (swarmMode == SwarmMode.LEVEL) {
				Eve.TriggerEvent (new E_WaveUIUpdate (Wave.Index + 1, Waves.Count));
			}
			break;
		}
	}

	#endregion

	#region OTHERS

	/// <summary>
	/// Returns true at the first entry that is a CharacterEntity; other Entity types do not keep
	/// the round going.
	/// </summary>
	private bool IsThereActiveEnemies ()
	{
		foreach (Entity entity in ActiveEntities) {
			if (entity is CharacterEntity) {
				return true;
			}
		}

		return false;
	}

	//This Mode Filter all the Enemies And Create several waves
	private void SeperateEnemiesToWaves (List<EnemyBase> levelEntities)
	{
		// Null entries act as wave separators. For example, [A, B, null, C] gives waves {A, B} and
		// {C}, and a trailing null gives an empty last wave. Wave.Index counts up during the loop
		// and is reset to 0 at the end.
		allEntities = new List<EnemyBase> ();
		Wave tempWave = new Wave ();
		for (int i = 0; i < levelEntities.Count; i++) {
			if (levelEntities [i] != null) {
				levelEntities [i].isActive = false;
				tempWave.Enemies.Add (levelEntities [i]);
				allEntities.Add (levelEntities [i]);
			} else {
				Waves.Add (tempWave);
				tempWave = new Wave ();
				Wave.Index++;
			}
		}
		Waves.Add (tempWave);
		Wave.Index = 0;
	}

	//This Mode pops the first 3 enemies as attacking, the rest of the first wave swarming, and when aggro ended the next wave gets pop
	private void LevelMode ()
	{
		for (int i = 0; i < Waves.Count; i++) {
			if (i == 0) {
				for (int j = 0; j < Waves [i].Enemies.Count; j++) {
					EnemyBase enemy = Waves [i].Enemies [j];
					enemy.isActive = false;
					if (j < aggroEnemies) {
						if (!ActiveEntities.Contains (enemy)) {
							ActiveEntities.Add (enemy);
						}
						enemy.SwarmStatus = SwarmStatus.ATTACKING;
						Waves [i].attackingList.Add (enemy);
					} else {
						if (!ActiveEntities.Contains (enemy)) {
							ActiveEntities.Add (enemy);
						}
						enemy.SwarmStatus = SwarmStatus.SWARMING;
						Waves [i].swarmingList.Add (enemy);
					}
				}
			} else {
				for (int j = 0; j < Waves [i].Enemies.Count; j++) {
					EnemyBase enemy = Waves [i].Enemies [j];
					enemy.isActive = false;
					enemy.SwarmStatus = SwarmStatus.PENDING;
					Waves [i].pendingList.Add (enemy);
					enemy.gameObject.SetActive (false);
				}
			} 
		}
	}

	//THis Mode is for maps with a boss. We need to activate all the Enemies
	private void LevelBossMode ()
	{
		// Every enemy of every wave becomes active and attacking, with no aggroEnemies cap.
		for (int i = 0; i < Waves.Count; i++) {
			for (int j = 0; j < Waves [i].Enemies.Count; j++) {
				EnemyBase enemy = Waves [i].Enemies [j];
				enemy.isActive = true;
				if (!ActiveEntities.Contains (enemy)) {
					ActiveEntities.Add (enemy);
				}
				enemy.SwarmStatus = SwarmStatus.ATTACKING;
				Waves [i].attackingList.Add (enemy);
			}
		}
	}

	#endregion

	private void EquipWeapons (BaseEvent bEvent)
	{
		E_GameplayInitWeapons gameplayInitWeapons = bEvent as E_GameplayInitWeapons;
		// Null or empty weapon names are dropped, and the same filtered list is given to every
		// enemy.
		List<string> weapons = new List<string> ();
		foreach (string s in gameplayInitWeapons.Weapons) {
			if (!string.IsNullOrEmpty (s)) {
				weapons.Add (s);
			}
		}
		if (allEntities != null && allEntities.Count > 0) {
			foreach (EnemyBase enemy in allEntities) {
				if (enemy != null) {
					enemy.InitWeaponEffects (weapons);
				}
			}
		}

	}

	/// <summary>
	/// Announces ALL_ENEMIES_DIED at once and resets the wave index and timer. It then waits the
	/// given time, announces GAME_COMPLETED, waits 0.5 seconds more, and clears the scene.
	/// </summary>
	IEnumerator RoundEnded (float time)
	{
		Eve.TriggerEvent (new E_RoundState (RoundState.ALL_ENEMIES_DIED));
		Wave.Index = 0;
		timer = 0;
		yield return new WaitForSeconds (time);
		Eve.TriggerEvent (new E_RoundState (RoundState.GAME_COMPLETED));
		yield return new WaitForSeconds (0.5f);
		ClearScene ();
	}

}

[System.Serializable]
public class Wave
{
	/// <summary>
	/// Static, so one current-wave index is shared by every Wave and every SwarmManager.
	/// </summary>
	public static int Index = 0;

	public List<EnemyBase> Enemies = new List<EnemyBase> ();
	public List<EnemyBase> attackingList = new List<EnemyBase> ();
	public List<EnemyBase> swarmingList = new List<EnemyBase> ();
	public List<EnemyBase> pendingList = new List<EnemyBase> ();

	public int EnemyCount {
		get {
			return Enemies.Count;
		}
	}

	/// <summary>
	/// The pending list is left untouched.
	/// </summary>
	public void RemoveDeadEnemy (EnemyBase deadEnemy)
	{
		if (attackingList.Contains (deadEnemy)) {
			attackingList.Remove (deadEnemy);
		}
		if (swarmingList.Contains (deadEnemy)) {
			swarmingList.Remove (deadEnemy);
		}
		if (Enemies.Contains (deadEnemy)) {
			Enemies.Remove (deadEnemy);
		}
	}

	/// <summary>
	/// Destroys the members of the attacking, swarming and pending lists and empties those lists;
	/// the Enemies list is left as it is.
	/// </summary>
	public void ClearAllEnemies ()
	{
		for (int i = 0; i < attackingList.Count; i++) {
			if (attackingList [i] != null) {
				Object.Destroy (attackingList [i].gameObject);
			}
		}
		for (int i = 0; i < swarmingList.Count; i++) {
			if (swarmingList [i] != null) {
				Object.Destroy (swarmingList [i].gameObject);
			}
		}
		for (int i = 0; i < pendingList.Count; i++) {
			if (pendingList [i] != null) {
				Object.Destroy (pendingList [i].gameObject);
			}
		}

		attackingList.Clear ();
		swarmingList.Clear ();
		pendingList.Clear ();
	}
}
