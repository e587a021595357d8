/*
 * Turns gameplay events into mission checks. Each public method tests counters, timers, health or
 * an enemy roster, and for every condition met it passes the MissionIDs code to
 * MissionLoader.CheckIfMissionIsCompleted. Init must run first, since it supplies that loader.
 * KillEnemiesTimerCheck keeps its kills and thug flags across calls until ClearKillList.
 * ArenaFinished relies on ArenaStarted having set survivorTimer, and MissionEnemyCheck relies on
 * the roster copied by InitCustomMissionCheck.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager
{
	// Constants ------------------------------------------------------------------

	private const int killThreeEnemies=3;
	/// <summary>
	/// Kill counts compared by equality with rushKills.Count, so four or six stored kills send
	/// nothing from the timed checks.
	/// </summary>
	private const int killFiveEnemies=5;
	private const int killSevenEnemies=7;
	private const float threeSeconds=3.0f;
	private const float fiveSeconds=5.0f;
	/// <summary>
	/// Survival thresholds in seconds for ArenaFinished; elapsed time must exceed each one
	/// strictly, so exactly 60 seconds sends nothing.
	/// </summary>
	private const float oneMinute=60.0f;
	private const float twoMinute=120.0f;
	private const float threeMinute=180.0f;
	private const float fourMinutes=240.0f;

	// Variables ------------------------------------------------------------------	

	// Counters 
	public int killedEnemyCounter;

	/// <summary>
	/// This counter and its neighbours are public and only read in this class, by
	/// SameTimeKilledEnemiesCheck, which compares each against exact values.
	/// </summary>
	public int killEnemiesWithWeapon;

	public int killedChickenCounter;

	public int chargeAttackKilledEnemyCounter;

	// Bool
	private bool blueThug;
	/// <summary>
	/// Set by KillEnemiesTimerCheck when any stored kill carries the matching thug name. Only
	/// ClearKillList clears them; the age of the kill does not.
	/// </summary>
	private bool greenThug;
	private bool redThug;

	// Rush killer
	private List<RushKill> rushKills = new List<RushKill>();

	// Custom
	private List<EnemyEntry> enemiesList = new List<EnemyEntry>();

	/// <summary>
	/// Sum of Count over the roster copied by InitCustomMissionCheck; MissionEnemyCheck does
	/// nothing unless it exceeds 5.
	/// </summary>
	private int customEnemyCounter;

	/// <summary>
	/// Time.time recorded by ArenaStarted; ArenaFinished measures the elapsed arena time from it.
	/// </summary>
	private float survivorTimer;

	MissionLoader missionsLoader;

	// Functions ------------------------------------------------------------------

	// Class Functions -----------

	public void Init(GameManager gameManager)
	{
		missionsLoader = gameManager.missionsLoader;
	}



	/// <summary>
	/// Starts a fresh timed-kill window: drops every stored RushKill and the three thug flags, so
	/// later timed checks count only kills added after this call.
	/// </summary>
	public void ClearKillList()
	{
		rushKills.Clear();

		redThug = false;
		greenThug = false;
		blueThug = false;
	}


	/// <summary>
	/// One stored kill. killedAfter is incremented on every KillEnemiesTimerCheck call in which the
	/// entry is under five seconds old, including the call that adds it; no method here reads it.
	/// </summary>
	public class RushKill
	{
		public string EnemyName;
		public float killTime;
		public int killedAfter;

		public RushKill(string id, float time)
		{
			EnemyName = id;
			killTime = time;
		}
	}



	/// <summary>
	/// Each group compares its counter against exact values and sends at most one code. For
	/// example, chargeAttackKilledEnemyCounter of 3 sends C7 but not B16, and 5 sends nothing. The
	/// four groups are independent, so one call can send up to four codes.
	/// </summary>
	public void SameTimeKilledEnemiesCheck()
	{
		// Melee
		if (killedEnemyCounter == 2)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill2EnemieswithasinglePunchattack);
		}

		// Charge
		if (chargeAttackKilledEnemyCounter == 2)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill2Enemieswith1ChargedAttack);
		}
		else if (chargeAttackKilledEnemyCounter == 3)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill3EnemieswithasingleChargedAttack);
		}
		else if (chargeAttackKilledEnemyCounter == 4)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill4EnemieswithasingleChargedAttack);
		}

		// Chicken
		if (killedChickenCounter == 3)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill3ChickensoutsidetheCrispyCockwithasingleChargedAttack);
		}
		else if (killedChickenCounter == 4)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill4ChickensoutsidetheCrispyCockwithasingleChargedAttack);
		}
		else if (killedChickenCounter == 5)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill5ChickensoutsidetheCrispyCockwithasingleChargedAttack);
		}

		// Kill Enemey with Weapons
		if (killEnemiesWithWeapon == 2)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill2EnemieswithasingleWeaponstrike);
		}
		else if (killEnemiesWithWeapon == 3)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill3EnemieswithasingleWeaponstrikev);
		}

	}




	/// <summary>
	/// Only the exact counts 9, 12 and 15 send a code, so a tier is reported only if this is called
	/// with that exact count; 10 or 16 sends nothing.
	/// </summary>
	public void ComboCountReach(int comboCount)
	{
		// Hack n' slash
		if (comboCount == 9)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Geta9HitCombo);
		} 
		else if (comboCount == 12)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Geta12HitCombo);
		}
		else if (comboCount == 15)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Geta15HitCombo);
		}

	}



	// Time triggered Killing
	public void KillEnemiesTimerCheck(string enemyName, float killTime)
	{
		// Stores this kill, then rescans every stored kill. Entries are never removed here, so the
		// count keeps growing across calls until ClearKillList. A thug name sets its flag whatever
		// the entry's age.
		RushKill newKill = new RushKill(enemyName, killTime);
		rushKills.Add(newKill);

		for (int i = 0; i < rushKills.Count; i++)
		{
			if (rushKills[i].EnemyName == "Blue Thug")
			{
				blueThug = true;
			}
			else if (rushKills[i].EnemyName == "Red Thug")
			{
				redThug = true;
			}
			else if (rushKills[i].EnemyName == "Green Thug")
			{
				greenThug = true;
			}

			// 3 seconds
			if (Time.time - rushKills[i].killTime < threeSeconds)
			{
				rushKills[i].killedAfter++;

				if (blueThug && redThug && greenThug)
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.KillaRedBlueandGreenThugwithin3secondsofeachother);
				}

				if (rushKills.Count == killThreeEnemies)
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill3Enemiesinunder5seconds);
				}
			}
			// 5 seconds					
			else if (Time.time - rushKills[i].killTime < fiveSeconds)
			{
				rushKills[i].killedAfter++;

				if (rushKills.Count == killThreeEnemies)
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill3Enemiesinunder5seconds);
				}
				else if (rushKills.Count == killFiveEnemies)
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill5Enemiesin5seconds);
				}
				else if (rushKills.Count == killSevenEnemies)
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill7Enemiesinunder5Seconds);
				}
			}
		}
	}



	// Fight Count Mission ------------------------------------------------------
	public void InitCustomMissionCheck(List<EnemyEntry> enemies)
	{
		// Copies the roster into a new list, so later adding or removing entries in the caller's
		// list does not affect MissionEnemyCheck, then sums each entry's Count; e.g. 5 Poo Monster
		// plus 2 Evil Doctor gives 7.
		enemiesList.Clear();
		enemiesList = new List<EnemyEntry>(enemies);

		customEnemyCounter = 0;

		foreach (EnemyEntry enemy in enemiesList)
		{
			customEnemyCounter += enemy.Count;
		}
	}



	public void ArenaStarted()
	{
		// If this never runs, survivorTimer stays 0 and ArenaFinished measures from the start of
		// the game.
		survivorTimer = Time.time;
	}



	public void ArenaFinished()
	{
		// Tests from the longest threshold down and sends only the highest one passed; e.g. 200
		// seconds elapsed passes 180 but not 240, so only D12 is sent.
		if (Time.time - survivorTimer > fourMinutes)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.SurviveinArenaSurvivalfor4minutes);
		}
		else if (Time.time - survivorTimer > threeMinute)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.SurviveinArenaSurvivalfor3minutes);
		}
		else if (Time.time - survivorTimer > twoMinute)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.SurviveinArenaSurvivalfor2minutes);
		}
		else if (Time.time - survivorTimer > oneMinute)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.SurviveinArenaSurvivalfor1minute);
		}

	}



	public void KillEnemies(WeaponType weapontype)
	{
		// Holds no count of its own: every call sends all three tiers' codes for the weapon class,
		// and a value not listed in the switch sends nothing.
		switch (weapontype)
		{
			case WeaponType.FIST:		
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat20EnemieswithFistweapons);

					// Hard + Final Story
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat30EnemieswithFistWeapons);
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat40EnemieswithFistWeapons);
				}
			break;
			case WeaponType.SHORT:
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat20EnemieswithShortWeapons);

					// Hard + Final Story
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat30EnemieswithShortWeapons);
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat40EnemieswithShortWeapons);
				}
			break;
			case WeaponType.MEDIUM:
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat20EnemieswithMediumWeapons);

					// Hard + Final Story
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat40EnemieswithMediumWeapons);
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat30EnemieswithMediumWeapons);
				}
			break;
			case WeaponType.LONG:
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat20EnemieswithLongweapons);

					// Hard + Final Story
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat30EnemieswithLongWeapons);
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat40EnemieswithLongWeapons);
				}
			break;
			case WeaponType.THROWABLE:
				{
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat20EnemieswithThrownWeapons);

					// Hard + Final Story
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat30EnemieswithThrownWeapons);
					missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Defeat40EnemieswithThrownWeapons);
				}
			break;
		}
	}



	// Players Low Health ------------------------------------------------------------------
	public void KillEnemiesInLowHealth(float currentHealth, float health)
	{
		// Percentage of remaining health, e.g. 9 of 100 gives 9 and sends all three codes, while
		// exactly 10 sends none.
		float healthInPercent = (currentHealth / health) * 100;

		if (healthInPercent < 10)
		{
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill10Enemieswhileyouhaveunder10PercentHealth);

			// Hard + Final Story
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill30Enemieswhileyouhaveunder10PercentHealth);
			missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill20Enemieswhileyouhaveunder10PercentageHealth);
		}
	}



	// Kill Enemies Full Beasty Mode ------------------------------------------------------------------
	public void KillEnemiesInBeastMode()
	{
		// Takes no count or state; every call sends the 20, 40 and 60 beast-mode kill codes.
		missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill20EnemieswhileinBeastMode);

		// Hard + Final Story
		missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill40EnemieswhileinBeastMode);
		missionsLoader.CheckIfMissionIsCompleted(MissionIDs.Kill60EnemieswhileinBeastMode);

	}



	// Complete Round when player has low health ------------------------------------------------------------------
	public void HealthLowCheck(float currentHealth, float health)
	{
		// The thresholds below are separate ifs, so lower health sends more codes; e.g. 15 percent
		// sends the under-20 and under-30 codes but not under-10.
		float healthInPercent = (currentHealth / health) * 100;

		// Every scene other than SlaughterHouse and Battlelab is treated as a story round, and
		// Battlelab as a custom arena game; SlaughterHouse sends nothing.
		if (LoadingManager.ActiveScene != "SlaughterHouse" && LoadingManager.ActiveScene != "Battlelab")
		{
			if (healthInPercent < 10)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.FinishanyStoryRoundwithunder10PercentHealthremaining);
			}

			if (healthInPercent < 20)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.FinishanyStoryRoundwithunder20PercentageHealthremaining);
			}

			if (healthInPercent < 30)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.FinishanyStoryRoundwithunder30PercentHealthRemaining);
			}
		}
		else if (LoadingManager.ActiveScene == "Battlelab")
		{
			if (healthInPercent < 10)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.CompleteaCustomgameintheArenawithunder10PercentHealthremaining);
			}

			if (healthInPercent < 20)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.CompleteaCustomgameintheArenawithunder20PercentageHealthremaining);
			}

			if (healthInPercent < 30)
			{
				missionsLoader.CheckIfMissionIsCompleted(MissionIDs.CompleteaCustomArenagamewithunder30PercentHealthremaining);
			}
		}
	}




	// Enemies Count Mission

	public void MissionEnemyCheck()
	{
		// Only check if more than 5 enemies checked
		if (customEnemyCounter > 5)
		{
			// Each entry is matched by exact name and judged by its own Count: 5, 6 or 7 sends
			// that enemy type's B, C or D win code, and other counts send nothing. The outer test
			// uses the roster total, so a lone entry of 5 sends nothing while 5 of one type plus 1
			// of another does.
			foreach (EnemyEntry enemy in enemiesList)
			{
				if (enemy.Name == "Illuminati Assassin")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5Assassins);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6Assassins);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7Assassins);
					}
				}
				else if (enemy.Name == "Evil Doctor")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5EvilScientists);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagamAgainst6EvilScientists);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7EvilScientists);
					}
				}
				else if (enemy.Name == "Poo Monster")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5PooMonsters);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6PooMonsters);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7PooMonsters);
					}
				}
				else if (enemy.Name == "Makeup Monkey")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5MakeupMonkeys);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6MakeupMonkeys);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArengameagainst7MakeupMonkeys);
					}
					
				}
				else if (enemy.Name == "Crazy Cat Lady")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenaagainst5CatLadies);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6CatLadies);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7CatLadies);
					}
				}
				else if (enemy.Name == "Hobo Jouster")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5HoboJousters);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6HoboJousters);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7HoboJousters);
					}
				}
				else if (enemy.Name == "Mutated Chicken")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5MutatedChickens);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6MutatedChickens);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7MutatedChickens);
					}
				}
				else if (enemy.Name == "Sewer Mutant")
				{
					if (enemy.Count == 5)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst5SewerMutants);
					}

					if (enemy.Count == 6)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst6SewerMutants);
					}

					if (enemy.Count == 7)
					{
						missionsLoader.CheckIfMissionIsCompleted(MissionIDs.WinaCustomArenagameagainst7SewerMutants);
					}
				}
			}
		}
	}


}
