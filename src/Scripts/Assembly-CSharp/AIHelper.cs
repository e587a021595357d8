/*
 * Static movement and placement helpers for characters inside a rectangular play area given as
 * Bounds. They cover distance and range tests, stepping toward a target at a per-frame speed,
 * clamping to the area, and picking random points in it or in the camera's range. No state is kept
 * in this class.
 */
using UnityEngine;

public class AIHelper : MonoBehaviour
{
	public static float GetDistance(Vector2 myPosition, Vector2 target)
	{
		return Vector2.Distance(myPosition, target);
	}

	/// <summary>
	/// True when the vertical gap is strictly under YDistance; x and z are ignored.
	/// </summary>
	public static bool CheckYAxis(Vector3 FirstPosition, Vector3 SecondPosition, float YDistance)
	{
		if (Mathf.Abs(FirstPosition.y - SecondPosition.y) < YDistance)
		{
			return true;
		}
		return false;
	}

	public static bool InCircle(float radius, Vector3 position, Vector3 targetPosition)
	{
		// Compares squared lengths to avoid a square root. A point exactly on the circle counts as
		// outside.
		float distanceSquared = (position - targetPosition).sqrMagnitude;

		if (distanceSquared < radius * radius)
		{
			return true;
		}

		return false;
	}  

    public static float IncreaseDamage(float damage, float increasebyPercentage)
	{
		// Adds a percentage: 10 damage with 25 gives 10 + 2.5 = 12.5.
		return damage + ( damage * (increasebyPercentage / 100f));
	}

	public static void MoveTowards(Transform myPosition, Vector2 target, float deltaTime, float speed)
	{
		float step = speed * deltaTime; 
		
		// Vector2.MoveTowards returns a Vector2, so the assigned position gets z = 0. At speed 5
		// and 0.02 s, each call moves at most 0.1 units.
		myPosition.position = Vector2.MoveTowards(myPosition.position, target, step);
	}
	
	public static void MoveTowardsLocal(Transform myPosition, Vector2 target, float deltaTime, float speed)
	{
		float step = speed * deltaTime; 		
		
		myPosition.localPosition = Vector2.MoveTowards(myPosition.localPosition, target, step);
	}

	public static void PlayerMove(Transform player, float xAxis, float yAxis, float deltaTime, float speed, Bounds playerBounds)
	{
		// The axis values offset the target, and step limits travel toward it, so an input of 1 at
		// speed 5 over 0.02 s moves 0.1. The result is then clamped into playerBounds.
		float step = speed * deltaTime; 
		
		Vector3 destination = player.transform.position;
		destination.x += xAxis;
		destination.y += yAxis;
		
		player.position = Vector3.MoveTowards(player.transform.position, destination, step);
		
		CheckBorders(player, playerBounds);
	}

	public static Vector2 GenerateNewPointInScreen(Transform player, Transform enemy, Bounds playerBounds, CameraFollow cameraFollow, float borderDistance = 0, float playerDistance = 0)
	{
		float x = 0;
		float y = Random.Range(playerBounds.min.y, playerBounds.max.y);

		// x lands on the enemy's side of the player, kept playerDistance from the player and
		// borderDistance in from the camera edge.
		if (enemy.position.x < player.transform.position.x)
		{
			x = Random.Range(cameraFollow.Min.x + borderDistance, player.transform.position.x - playerDistance);
		}
		else
		{
			x = Random.Range(player.transform.position.x + playerDistance, cameraFollow.Max.x - borderDistance);
		}

		return new Vector2(x, y);
	}

	public static Vector2 GenerateNewPointInCameraBounds(Bounds PlayerBounds, CameraFollow cameraFollow)
	{
		Vector2 cameraMin = cameraFollow.Min;
		Vector2 cameraMax = cameraFollow.Max;

		float x = Random.Range(cameraMin.x, cameraMax.x);
		float y = Random.Range(PlayerBounds.min.y, PlayerBounds.max.y);

        // Redraws x until it lies within the area, so the camera's x range must overlap the area's
        // or this loop never ends.
        while (x < PlayerBounds.min.x || x > PlayerBounds.max.x)
        {
            x = Random.Range(cameraMin.x, cameraMax.x);
        }

		return new Vector2(x, y);
	}

	public static Vector2 GenerateNewPointInArea(Bounds PlayerBounds)
	{
		float x = Random.Range(PlayerBounds.min.x, PlayerBounds.max.x);
		float y = Random.Range(PlayerBounds.min.y, PlayerBounds.max.y);
		
		return new Vector2(x, y);
	}

	public static bool InRange(float currentValue, float minValue, float maxValue)
	{
		// Both ends are excluded, so a value equal to min or max is out of range.
		if (currentValue < maxValue && currentValue > minValue)
			return true;
		
		return false;
	}

	public static void CheckBorders(Transform myTransform, Bounds playerBounds)
	{
		// x and y are clamped independently, and z is kept.
		if (myTransform.position.x < playerBounds.min.x)
		{
			myTransform.position = new Vector3(playerBounds.min.x, myTransform.position.y, myTransform.position.z); 
		}
		else if (myTransform.position.x > playerBounds.max.x)
		{
			myTransform.position = new Vector3(playerBounds.max.x, myTransform.position.y, myTransform.position.z);
		}
		
		if (myTransform.position.y > playerBounds.max.y)
		{
			myTransform.position = new Vector3(myTransform.position.x, playerBounds.max.y, myTransform.position.z);
		}
		else if (myTransform.position.y < playerBounds.min.y)
		{
			myTransform.position = new Vector3(myTransform.position.x, playerBounds.min.y, myTransform.position.z);
		}        
	}

	/// <summary>
	/// Unlike InRange, a point exactly on an edge counts as inside.
	/// </summary>
	public static bool IsInsidePlayerArea(Transform myTransform, Bounds playerBounds)
	{
		if (myTransform.position.x < playerBounds.min.x)
		{
			return false;
		}
		else if (myTransform.position.x > playerBounds.max.x)
		{
			return false;
		}
		
		if (myTransform.position.y > playerBounds.max.y)
		{
			return false;
		}
		else if (myTransform.position.y < playerBounds.min.y)
		{
			return false;
		}

		return true;
	}
}
