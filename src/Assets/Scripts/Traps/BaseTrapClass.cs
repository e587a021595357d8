using UnityEngine;

/// <summary>
/// Contract for traps: each is set up with the GamePlayManager, then activated, completed and
/// paused from outside.
/// </summary>
public abstract class BaseTrapClass : MonoBehaviour
{
	//Call back to notify when Trap has finished Execution
	public System.Action OnTrapFinished;

	public abstract void Init (GamePlayManager gamePlayManager);

	public abstract void Activate ();

	public abstract void Complete ();

	public abstract void Paused(bool paused);
}
