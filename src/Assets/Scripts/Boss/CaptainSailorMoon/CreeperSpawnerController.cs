/*
 * Spawns creepers on a timer while active, and in phases 1 and 3 lets a killed creeper sometimes
 * drop the comic book. Init subscribes to enemy deaths, and ActivateSpawning starts the timer.
 * Each time the timer passes spawnRate, one creeper is requested, up to maxCreepers tracked at
 * once. Deaths remove creepers from the list and may drop the comic, which stops spawning. KillAll
 * explodes every tracked creeper and also stops spawning, while ComicFireIsOff restarts it and
 * puts the comic's fire out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CreeperSpawner : MonoBehaviour, EventListener
{
  
    public CreeperBrain creeperPrefab;


    /// <summary>
    /// Cap on tracked creepers, checked before each spawn request.
    /// </summary>
    public int maxCreepers = 10;

    public float spawnRate = 3;

	public int dropPercentage = 10;
	
    public ComicBook comicBook;
	private bool isActive;
    private CaptainWizard wizard;
    private float timer;
    private GamePlayManager gamePlayManager;

    private List<CreeperBrain> spawnedCreepers = new List<CreeperBrain>();


    private void Update()
    {

        if (GamePlayManager.GameIsPaused || GamePlayManager.GameState != RoundState.GAME_STARTED)
            return;

		if(isActive)
		{
			timer += Time.deltaTime;

            // Example: with spawnRate 3, the spawn comes on the first frame the timer passes 3.
            // The timer then restarts from 0 and drops the leftover fraction.
            if (timer > spawnRate)
            {
                SpawnCreeper();
				timer = 0;
            }
		}
		
        

    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "CreeperSpawner");
    }

    public void Init(CaptainWizard captain, GamePlayManager gamePlayManager)
    {
        Eve.Listen<E_EnemyDied>(EnemyDied, this);

        this.gamePlayManager = gamePlayManager;
        wizard = captain;
    }
	
	public void ActivateSpawning()
	{
		isActive = true;
	}

    public void SpawnCreeper()
    {
        if (spawnedCreepers.Count < maxCreepers)
        {
           var creepers = gamePlayManager.Spawner.SpawnEnemies(creeperPrefab,1);

            foreach (CreeperBrain c in creepers)
            {
                // The contains check keeps a creeper from being tracked twice.
                if (!spawnedCreepers.Contains(c))
                {
                    spawnedCreepers.Add(c);
                }

              }
        }
    }

	public void KillAll()
    {
        for (int i = 0; i < spawnedCreepers.Count; i++)
        {
            // The list is not cleared here; entries leave it through EnemyDied.
            spawnedCreepers[i].Explode();
        }

        isActive = false;
    }
	
	public 	void ComicFireIsOff()
	{
		isActive = true;
		timer = 0;
		comicBook.TurnFireOff();
	}


    private void EnemyDied(BaseEvent bEvent)
    {
        var e = bEvent as E_EnemyDied;

        if (e.enemy != null)
        {
            var creeper = e.enemy as CreeperBrain;

            if (creeper != null)
            {
                spawnedCreepers.Remove(creeper);
            }

        }

        if (wizard.ChangedPhase == BossBase.BossPhases.PHASE_1 || wizard.ChangedPhase == BossBase.BossPhases.PHASE_3)
        {
            // The integer overload excludes 100, so rand runs from 0 to 99. With dropPercentage
            // 10, the test rand <= dropPercentage passes for 11 of the 100 values.
            int rand = Random.Range(0, 100);
            if (comicBook != null && !comicBook.comicIsDropped && rand <= dropPercentage)
            {

                // The comic lands at the dead creeper's position, and spawning stops with the
                // timer reset while the comic is on the ground.
                comicBook.DropComic(e.enemy.transform.position);
				isActive = false;
				timer = 0;
            }
        }
    }
}
