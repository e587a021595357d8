/*
 * AreaTrigger forwards 2D trigger enter and exit events from colliders tagged "Player" on the
 * chosen layer by calling the configured method names with SendMessageUpwards on this object and
 * its parents. With DontRequireReceiver, a missing receiver is ignored.
 */
using UnityEngine;

public class AreaTrigger : MonoBehaviour 
{
	/// <summary>
	/// A layer index compared directly with gameObject.layer, not a bit mask.
	/// </summary>
	public int selectedLayer;
	public string EnterColliderFunction;
	public string ExitColliderFunction;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("Player") && other.gameObject.layer == selectedLayer)
		{
			SendMessageUpwards(EnterColliderFunction, other, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.CompareTag("Player") && other.gameObject.layer == selectedLayer)
		{
			SendMessageUpwards(ExitColliderFunction, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
