/*
 * Spawns a copy of the enemy prefab at spawnPosition when its door animation calls
 * AnimationEventSpawnEnemy. ActivateTrap fires the Open trigger, and ClonerSwitch drives the
 * Activate bool and pause speed. Init must supply the GamePlayManager before a spawn, because the
 * new enemy is initialised with it.
 */
using UnityEngine;

public class Cloner : MonoBehaviour
{
	public const string activateCloner = "Activate";
	private const string openDoor = "Open";

	public Entity enemy;
	public ClonerSwitch clonerSwitch;
	public Transform spawnPosition;

	private Animator animator;
	GamePlayManager gamePlayManager;

	void Awake ()
	{
		animator = GetComponent<Animator> ();
	}

	public void Init (GamePlayManager gamePlayManager)
	{
		this.gamePlayManager = gamePlayManager;
	}

	public void GameIsPaused (bool paused)
	{
		if (paused) {
			animator.speed = 0;
		} else {
			animator.speed = 1.0f;
		}
	}

	public void ActivateTrap ()
	{
		PlayAnimation (openDoor);
	}

	public void PlayAnimation (string animation, bool state)
	{
		animator.SetBool (animation, state);
	}

	void PlayAnimation (string animation)
	{
		animator.SetTrigger (animation);
	}

	void AnimationEventSpawnEnemy ()
	{
		// Instantiates the enemy, initialises it with a null second argument, then disarms the
		// switch so its countdown and sprite reset.
		EnemyBase entity = Instantiate (enemy, spawnPosition.position, Quaternion.identity) as EnemyBase;
		entity.Init (gamePlayManager, null);
		clonerSwitch.DeactivateSwitch ();
	}
}
