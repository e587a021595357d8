/*
 * Shared pet setup: stores the gameplay manager and hands the player to the BeastMovementBehavior,
 * which must be on the same object; subclasses call this first.
 */
using UnityEngine;

public class BeastPetBase : MonoBehaviour
{
	public GamePlayManager gameplayManager;

	public virtual void Init (GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;

		BeastMovementBehavior behavior = GetComponent<BeastMovementBehavior> ();
		behavior.Init (gameplayManager.PlayerManager.Player);
	}
}
