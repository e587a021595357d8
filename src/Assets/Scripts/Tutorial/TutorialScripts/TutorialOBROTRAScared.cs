/*
 * Moves this object from the player's position back to where it stood when Init ran, for two
 * seconds, and then hides it. Init records the return point and ActivateScared starts the run, so
 * Init must come first.
 */
using UnityEngine;

public class TutorialOBROTRAScared : MonoBehaviour
{
    public Puppet2D_GlobalControl puppet;

    Vector3 targetPosition;
    bool movePlayer;
    Player player;
    /// <summary>
    /// Seconds since ActivateScared, summed from Time.deltaTime in Update.
    /// </summary>
    float timer;
    float duration = 2f;

    void Update()
    {
        if (movePlayer)
        {
            timer += Time.deltaTime;

            // Uses the player's own move speed, so the object travels as fast as the player walks.
            AIHelper.MoveTowards(transform, targetPosition, Time.deltaTime, player.moveState.moveSpeed);

            // With duration 2, the move stops after just over two seconds of frames, even if the
            // target was not reached.
            if (timer > duration) {
                gameObject.SetActive(false);
                movePlayer = false;
            }
        }
    }

    public void Init(PlayerBase player) {
        this.player = player as Player;

        // The position in the scene at Init becomes the point the object returns to after each
        // activation.
        targetPosition = transform.position;
    }

    public void ActivateScared() {
        // Jumps to the player first, so the run always starts at the player and ends at the saved
        // point.
        transform.position = player.transform.position;

        gameObject.SetActive(true);

        movePlayer = true;
    }
}
