/*
 * Shared behaviour for the player forms. Update and FixedUpdate run the state machine only while
 * active and not player-paused. PlaceOffscreen and PlaceOnscreen move the object on z (to -20 or
 * 0) and switch isActive with it. Flipping follows the sign of the horizontal input. The
 * game-state hooks start the animation, stop activity, or pause the animation on loss.
 */
using UnityEngine;

public class PlayerBase : CharacterEntity
{
    protected bool isPlayerPaused = false;

    public PlayerBase()
    {
    }
    protected override void Update()
    {
        if (!isPlayerPaused && isActive)
        {
            //StateMachine
            stateMachine.UpdateStateMachine(Time.deltaTime);
        }
    }

    protected override void FixedUpdate()
    {
        if (!isPlayerPaused && isActive)
        {
            stateMachine.FixedUpdateStateMachine();
        }
    }

    public void PlaceOffscreen()
    {
        isActive = false;
        // Only z changes, so x and y are kept for when PlaceOnscreen brings it back.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -20.0f);
    }

    public void PlaceOnscreen()
    {
        isActive = true;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0.0f);
    }

    /// <summary>
    /// move -0.5 while facing right flips, and move 0.5 while facing left flips. A move of exactly
    /// 0 never flips.
    /// </summary>
    public override void CheckForFlip(float move)
    {
        if (move < 0.0f && direction == Vector3.right) //Going Right
        {
            Flip();
        }
        else if (move > 0.0f && direction == Vector3.left) //Going Left
        {
            Flip();
        }
    }

    protected override void GameIsPaused(bool paused, bool playerIsPaused)
    {
        // The flag and the animation pause are only updated while isPlayerPaused is already true
        // and no transformation is on.
        if (isPlayerPaused && !PlayerManager.IsTransformationOn)//if transformation is going then default game pause will be activated
        {
            isPlayerPaused = playerIsPaused;

            //Pause Animation
            base.GameIsPaused(paused, playerIsPaused);

        }
    }


    protected override void GameStarted()
    {
        isActive = true;
        animator.PauseAnimation(false);
    }
    protected override void GameCompleted()
    {
        isActive = false;
    }
    protected override void GameLost()
    {
        isActive = false;
        animator.PauseAnimation(true);
    }
}
