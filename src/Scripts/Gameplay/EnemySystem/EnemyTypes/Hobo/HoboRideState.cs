/*
 * Sends the enemy riding across the screen in horizontal passes at the player's height. While it
 * rides, its own colliders are off and the charge attack component is on. Each time it runs more
 * than 7 units past the camera edge it is heading toward, it re-aims at the player for another
 * pass, until the pass count is used up. DoAfter turns the colliders back on and the charge attack
 * off.
 */
using System;
using UnityEngine;

[Serializable]
public class HoboRideState : State
{
    public float speed = 20f;
    /// <summary>
    /// Overwritten with a random value each time the state starts.
    /// </summary>
    public int passes = 1;
    public float damage = 10f;

    public ChargeAttack chargeAttack;

    private float offset = 7f;
    private float yOffset = -.5f; 

    private HoboBrain hoboBase;
    private Vector3 dir;
    private int passCount;

    public AudioPrefab audioPrefab;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        hoboBase = enemy as HoboBrain;
        ToState = toState;

        // The damage value is handed to the charge attack once, here.
        chargeAttack.Init(damage);
    }

    public override void DoBefore()
    {
        passCount = 0;
        hoboBase.AnimatorBase.PlayAnimation(new string[1] { "Ride" });
        RideState(true);
        // Integer Random.Range excludes the upper bound, giving 1 to 3 extra passes. Example: with
        // passes at 2 the enemy crosses three times. The first two exits re-aim and raise
        // passCount to 1 and then 2, and the third exit leaves the state.
        passes = UnityEngine.Random.Range(1, 4);  
        hoboBase.gameplayManager.GameManager.soundManager.PlayFXSound(audioPrefab, false);
        SetDirection();   
    }

    public override void UpdateState(float deltaTime)
    {
        // Moves toward a point one unit ahead every frame, so dir alone steers the ride.
        AIHelper.MoveTowards(hoboBase.transform, hoboBase.transform.position + dir, deltaTime, speed);
		if(dir == Vector3.left)
		{
			if(hoboBase.transform.position.x < hoboBase.gameplayManager.CameraManager.CameraFollow.Min.x - offset)
			{
				if(passCount < passes)
				{
					SetDirection();
					passCount++;
				}
				else
				{					
					ChangeState(ToState);
				}
			}
		}
		else
		{
			if(hoboBase.transform.position.x > hoboBase.gameplayManager.CameraManager.CameraFollow.Max.x + offset)
			{
                if (passCount < passes)
                {
                    SetDirection();
                    passCount++;
                }
                else
                {                   
					ChangeState(ToState);
				}
			}
		}

    }

    public override void DoAfter()
    {
        passes = 0;
        RideState(false);  
    }


    private void RideState(bool state)
    {
        foreach (Collider2D col in hoboBase.Colliders)
        {
            col.enabled = !state;
        }

        chargeAttack.enabled = state;        
    }

    void SetDirection()
    {
        // Heads toward the player's side and snaps y to the player's height plus yOffset, so each
        // pass runs along the player's row.
        dir = hoboBase.transform.position.x > hoboBase.gameplayManager.PlayerManager.Player.transform.position.x ? Vector3.left : Vector3.right;

        Vector3 pos = hoboBase.transform.position;
        pos.y = hoboBase.gameplayManager.PlayerManager.Player.transform.position.y + yOffset;
        hoboBase.transform.position = pos;

        // Activates the charge attack's game object on every pass.
        chargeAttack.gameObject.SetActive(true);
        hoboBase.CheckForFlip(hoboBase.gameplayManager.PlayerManager.Player.transform.position.x);
    }
}
