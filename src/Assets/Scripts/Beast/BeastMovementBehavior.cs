/*
 * Moves the pet each frame toward the object tagged "Beast Point" and mirrors the pet so it faces
 * the same way as the player given in Init.
 */
using UnityEngine;

public class BeastMovementBehavior : MonoBehaviour
{
	public float speed = 5;
	public float flipDelay = 0.5f;

	private PlayerBase player;
	private Vector3 direction = Vector3.right;
	private Transform point;

	void Update ()
	{
		if(player != null)
		{
			// The tagged point is looked up lazily, so the frame that finds it does no moving;
			// movement starts on the next frame.
			if(point == null)
			{
				point = GameObject.FindGameObjectWithTag("Beast Point").transform;
			}
			else
			{
				float distance = AIHelper.GetDistance(transform.position, point.position);
				// Within 0.1 units of the point the pet holds still, but it still checks its
				// facing below.
				if(distance > 0.1f)
				{
					//MOVE
					AIHelper.MoveTowards( transform, point.position, Time.deltaTime, speed);
				}
				//CHECK FOR FLIP
				CheckForFlip();
			}
		}
	}

	public void Init(PlayerBase player)
	{
		this.player = player;
	}

	void CheckForFlip()
	{
		if(direction == Vector3.right && player.Direction == Vector3.left)
		{
			Flip ();
		} else if(direction == Vector3.left && player.Direction == Vector3.right)
		{
			Flip ();
		}
	}

	void Flip()
	{
		if(direction == Vector3.right)
		{
			direction = Vector3.left;
		} else {
			direction = Vector3.right;
		}
		// Facing is shown by negating the local x scale, so each flip mirrors the object and its
		// children.
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
}
