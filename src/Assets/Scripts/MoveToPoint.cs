/*
 * Moves the bound transform toward boundTargetPosition on each unpaused frame while move is set.
 * Once it is within 0.01 units, it snaps to the target, clears move and disables itself.
 * SetToTargetPosition jumps to the target at once.
 */
using UnityEngine;

public class MoveToPoint : MonoBehaviour {

	public bool move;
	public float speed;
	public Transform bound;
	public Vector3 boundTargetPosition;

	void Update()
	{
		if(!GamePlayManager.GameIsPaused && move)
		{
			float distanceCopy = AIHelper.GetDistance(bound.position, boundTargetPosition );
			
			if( distanceCopy > 0.01f)
			{
				AIHelper.MoveTowards( bound, boundTargetPosition, Time.deltaTime, speed );
			}
			else
			{
				bound.position = boundTargetPosition;
				move = false;
				this.enabled = false;
			}
		}
	}

	public void SetToTargetPosition()
	{
		bound.position = boundTargetPosition;
	}
}
