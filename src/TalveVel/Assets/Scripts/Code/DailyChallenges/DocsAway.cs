/*
 * Challenge in which each Evil Doctor must be killed within killInSeconds of teleporting. A
 * teleport records a deadline for that enemy and starts the periodic check. While the round runs
 * unpaused, Update checks at most once every killInSeconds whether any living doctor is past its
 * deadline. A doctor that dies after its deadline fails the challenge; one that dies earlier is
 * marked dead. Pause events shift the check time and every deadline by the paused span.
 */
using UnityEngine;
using System.Collections.Generic;

public class DocsAway : DailyChallenge
{
    /// <summary>
    /// Per-doctor record. DeadTime is the teleport time plus the allowed seconds.
    /// </summary>
    private class EvilDoctorTeleportData
    {
        public float teleportTime;
        public bool isDead;
        private float deadTime;

        public EvilDoctorTeleportData(float time, float seconds)
        {
            teleportTime = time;
            deadTime = time + seconds;
        }

        public float DeadTime { get { return deadTime; } }

        public void UpdateTime(float time, float seconds)
        {
            teleportTime = time;
            deadTime = time + seconds;
        }
    }

    public float killInSeconds = 2f;
    private Dictionary<EnemyBase, EvilDoctorTeleportData> doctorsData = new Dictionary<EnemyBase, EvilDoctorTeleportData>();

    private float startTime;
    private float pauseTime;
    private float checkTime;
    private bool startTimer;

    private void Update(){
        if (!GamePlayManager.GameIsPaused  && GamePlayManager.GameState == RoundState.GAME_STARTED  ) 
        {
			// Checks are spaced rather than run every frame. For example, with killInSeconds 2 and
			// the last check at 10, the next check runs after 12, so an overdue doctor can go
			// unnoticed for up to that interval.
			if (Time.time - checkTime > killInSeconds)
			{
				foreach (KeyValuePair<EnemyBase, EvilDoctorTeleportData> pair in doctorsData)
				{
					// Several overdue doctors each call ChallengeFailed, but the base guard lets
					// only the first act.
					if (!pair.Value.isDead && Time.time > pair.Value.DeadTime)
					{
						ChallengeFailed();
					}
				}

				checkTime = Time.time;
			}
		}
    }

    protected void OnEnable()
    {
        EvilDoctorTeleport.Event_DoctorTeleported += EvilDoctorTeleport_Event_DoctorTeleported;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected void OnDisable()
    {
        EvilDoctorTeleport.Event_DoctorTeleported -= EvilDoctorTeleport_Event_DoctorTeleported;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();

    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // Doctors are recognised by their Name string.
        if (enemy.Name == "Evil Doctor")
        {
            foreach (KeyValuePair<EnemyBase, EvilDoctorTeleportData> pair in doctorsData)
            {
                // A doctor killed without a recorded teleport matches no entry and is ignored.
                if (enemy == pair.Key)
                {
                    if (Time.time > pair.Value.DeadTime)
                    {
                        ChallengeFailed();
                    }
                    else
                    {
                        pair.Value.isDead = true;
                    }
                }
            }
        }
    }

    void EvilDoctorTeleport_Event_DoctorTeleported(EnemyBase enemy)
    {
        EvilDoctorTeleportData evilDocData = new EvilDoctorTeleportData(Time.time, killInSeconds);
        doctorsData.Add(enemy, evilDocData);

        // The first teleport sets the time from which the periodic checks count.
        if (!startTimer) {
            startTimer = true;
            checkTime = Time.time;
        }
    }

    void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused e_Paused = bEvent as E_GameIsPaused;

        if (e_Paused.PauseGame)
        {
            // Completion and failure also raise a pause event, so their pauses are recorded here
            // too.
            pauseTime = Time.time;
        }
        else
        {
            startTime += Time.time - pauseTime;
            checkTime += Time.time - pauseTime;

            foreach (KeyValuePair<EnemyBase, EvilDoctorTeleportData> pair in doctorsData)
            {
                // Moves each teleport forward by the paused span. For example, a teleport at 5
                // with a pause from 20 to 26 becomes 11, so the deadline is 13 when killInSeconds
                // is 2.
                float time = pair.Value.teleportTime + Time.time - pauseTime;
                pair.Value.UpdateTime(time, killInSeconds);
            }
        }
    }

}
