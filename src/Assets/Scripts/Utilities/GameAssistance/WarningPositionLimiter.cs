/*
 * Each unpaused frame, moves this object back inside the CameraFollow Min and Max bounds, inset by
 * xOffset and yOffset. Init must supply the CameraFollow before the first unpaused Update.
 */
using UnityEngine;

public class WarningPositionLimiter : MonoBehaviour
{
	/// <summary>
	/// Inset from the left and right bounds, in world units.
	/// </summary>
	public float xOffset;
	public float yOffset;
	
	// Reference to camera follow
	private CameraFollow cameraFollow;
	
	// Update is called once per frame
	void Update()
	{
		if(!GamePlayManager.GameIsPaused)
		{
			// Set limits
			Vector3 position = transform.position;
			
			// The else-if chain fixes at most one bound per frame. With Max.x 10, xOffset 1 and x
			// 12, x becomes 9, and any y overflow is fixed on a later frame.
			if(position.x > (cameraFollow.Max.x - xOffset))
			{
				position.x = cameraFollow.Max.x - xOffset;
				transform.position = position;
			}
			else if(position.x < (cameraFollow.Min.x + xOffset))
			{
				position.x = cameraFollow.Min.x + xOffset;
				transform.position = position;
			}
			else if(position.y > (cameraFollow.Max.y - yOffset))
			{
				position.y = cameraFollow.Max.y - yOffset;
				transform.position = position;
			}
			else if(position.y < (cameraFollow.Min.y + yOffset))
			{
				position.y = cameraFollow.Min.y + yOffset;
				transform.position = position;
			}
		}
	}
	
	public void Init(CameraFollow cameraFollow)
	{
		this.cameraFollow = cameraFollow;
	}
}
