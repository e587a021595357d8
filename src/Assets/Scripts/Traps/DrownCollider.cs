/*
 * Drowns what falls into the trigger. An enemy or a non-trigger player collider is pushed down 2
 * units for fallRate seconds. A splash effect taken in turn from drownEffects then plays where it
 * stopped and is hidden after animationDuration. A drowned enemy raises E_EnemyDied. A drowned
 * player is hidden, and after deathDelay its health is set to 0 and GAME_LOST is raised. Init must
 * run before ActivateCollider, because it fetches the PolygonCollider2D.
 */
using UnityEngine;
using System.Collections;

public class DrownCollider : MonoBehaviour
{
	public GameObject[] drownEffects;

	private int index;

	private SwarmManager swarmManager;
	private float fallRate = 0.2f;
	private float animationDuration = 0.6f;
	private float deathDelay = 3;
	private float speed = 10;

	private PolygonCollider2D polygonCollider;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Enemy") {
			// Effects are reused in turn; with 3 effects, the indices go 0, 1, 2, 0, and so on.
			if (index == drownEffects.Length)
				index = 0;
			StartCoroutine (FallEnemy (other.transform, fallRate, index));
			// The postfix increment passes the current index and then advances it, the same as the
			// player branch does.
			StartCoroutine (Disable (index++, animationDuration));
		} else if (other.tag == "Player" && !other.isTrigger) {
			if (index == drownEffects.Length)
				index = 0;
			StartCoroutine (FallEnemyPlayer (other.transform.transform, fallRate, index));
			StartCoroutine (Disable (index, animationDuration));
			index++;
		}
	}

	public void Init (GamePlayManager gameplayManager) 
	{
		swarmManager = gameplayManager.SwarmManager;
		polygonCollider = GetComponent<PolygonCollider2D> ();
	}

	public void ActivateCollider (bool activate) 
	{
		polygonCollider.enabled = activate;
	}

	IEnumerator FallEnemyPlayer (Transform entityTransform, float duration, int effectIndex)
	{
		float timer = 0;
		// The target is 2 units straight below the entry point, and the two-argument Vector3 gives
		// it z 0.
		Vector3 targetPosition = new Vector3 (entityTransform.position.x, entityTransform.position.y - 2);
		// The loop stops when the elapsed time passes duration, whether or not the target was
		// reached.
		while (timer < duration) {
			timer += Time.deltaTime;
			AIHelper.MoveTowards (entityTransform, targetPosition, Time.deltaTime, speed);
			yield return null;
		}
		entityTransform.gameObject.SetActive (false);
		drownEffects [effectIndex].SetActive (true);
		drownEffects [effectIndex].transform.position = targetPosition;
		yield return new WaitForSeconds (deathDelay);
		//Kill the player
		Eve.TriggerEvent (new E_PlayerHealth (0));
		Eve.TriggerEvent (new E_RoundState (RoundState.GAME_LOST));
	}

	IEnumerator FallEnemy (Transform entityTransform, float duration, int effectIndex)
	{
		float timer = 0;
		Vector3 targetPosition = new Vector3 (entityTransform.position.x, entityTransform.position.y - 2);
		while (timer < duration) {
			timer += Time.deltaTime;
			AIHelper.MoveTowards (entityTransform, targetPosition, Time.deltaTime, speed);
			yield return null;
		}
		drownEffects [effectIndex].SetActive (true);
		drownEffects [effectIndex].transform.position = targetPosition;
		// The null check skips the death event if the entity has been destroyed during the fall.
		if (entityTransform != null) {
			EnemyBase entity = entityTransform.GetComponent<EnemyBase> ();
			// The death event is raised before the object is hidden; SwarmManager's handler
			// destroys it.
			Eve.TriggerEvent (new E_EnemyDied (entity));
			entityTransform.gameObject.SetActive (false);
		}
	}

	IEnumerator Disable (int effectIndex, float delay)
	{
		yield return new WaitForSeconds (delay);
		drownEffects [effectIndex].SetActive (false);
	}
}
