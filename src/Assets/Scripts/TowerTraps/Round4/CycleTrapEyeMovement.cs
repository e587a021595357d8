/*
 * Slides this object along x toward eyeTranform's x, keeping its own y and z, while it is active
 * and the round is running and unpaused.
 */
using UnityEngine;

public class CycleTrapEyeMovement : MonoBehaviour
{
    public Transform eyeTranform;

    private bool isActive;

    private Vector3 initialPosition;

    public float speed = 5;
    public float offset = 2;


    void Update()
    {
        if(GamePlayManager.GameState == RoundState.GAME_STARTED && !GamePlayManager.GameIsPaused)
        {
            if (isActive)
            {
                // The object follows only while the eye's x lies strictly inside initialPosition.x
                // ± offset. With initial x 0 and offset 2, an eye at x 1.5 is followed, while one
                // at x 2.5 leaves the object where it is.
                if (eyeTranform.position.x > initialPosition.x - offset)
                {
                    if (eyeTranform.position.x < initialPosition.x + offset)
                    {
                        Vector3 movedPosition = new Vector3(eyeTranform.position.x, transform.position.y, transform.position.z);
                        AIHelper.MoveTowards(transform, movedPosition, Time.deltaTime, speed);
                    }
                }
            }
        }
    }

    public void Init()
    {
        initialPosition = transform.position;
    }

    public void Activate(bool activate)
    {
        isActive = activate;
    }
}
