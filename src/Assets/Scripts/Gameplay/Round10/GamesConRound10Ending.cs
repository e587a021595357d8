/*
 * Plays a closing sequence of two walks and an animation. Init records the player and shows the
 * first figure at the passed Transform's position; a later call sends it walking to its target. On
 * its arrival, obrotraEnding appears where the player stands, the player is hidden and that figure
 * walks to its own target. When it arrives, both figures are hidden, the animator object is shown
 * and GAME_COMPLETED is raised after the animation's length.
 */
using UnityEngine;

public class GamesConRound10Ending : MonoBehaviour
{
    public GameObject sailorMoonEnding;
    public GameObject obrotraEnding;
    public Transform obrotraTargetPosition;
    public Transform sailorMoonTargetPosition;
    public Animator animator;

    private bool moveSailorMoon;
    private bool moveObroTra;
    private Transform playerTransform;
    public float moveSpeed = 3;

    void Update()
    {
        if (moveSailorMoon)
        {
            float distance = AIHelper.GetDistance(sailorMoonEnding.transform.position, sailorMoonTargetPosition.position);
            if (distance > 0.01f)
            {
                AIHelper.MoveTowards(sailorMoonEnding.transform, sailorMoonTargetPosition.position, Time.deltaTime, moveSpeed);
            }
            else
            {
                // Both phases can run in the same frame: the switch sets moveObroTra, so the block
                // below starts moving the second figure straight away.
                moveSailorMoon = false;
                moveObroTra = true;

                obrotraEnding.transform.position = playerTransform.position;
                obrotraEnding.SetActive(true);

                playerTransform.gameObject.SetActive(false);

                // A figure faces its target by setting flip on its global-control component when
                // the target lies to the left. For example, target x 2 with the figure at x 5 sets
                // flip. A figure without that component is left unflipped.
                if(obrotraTargetPosition.position.x < obrotraEnding.transform.position.x)
                {
                    Puppet2D_GlobalControl control = obrotraEnding.GetComponent<Puppet2D_GlobalControl>();

                    if(control != null)
                    {
                        control.flip = true;
                    }
                }
            }
        }
        
        if (moveObroTra)
        {
            float distance = AIHelper.GetDistance(obrotraEnding.transform.position, obrotraTargetPosition.position);
            if(distance > 0.01f)
            {
                AIHelper.MoveTowards(obrotraEnding.transform, obrotraTargetPosition.position, Time.deltaTime, moveSpeed);
                return;
            }
            else
            {
                moveObroTra = false;
                StartEndingAnimation();
            }
        }
    }

    public void Init(Transform playerTransform, Transform sailorMoonEnding)
    {
        this.playerTransform = playerTransform;
        // The Transform parameter only supplies a start position; the object that moves is this
        // class's own field of the same name.
        this.sailorMoonEnding.transform.position = sailorMoonEnding.position;

        this.sailorMoonEnding.SetActive(true);
    }

    public void MoveSailorMoon()
    {
        moveSailorMoon = true;

        // Same left-facing rule as for the second figure.
        if(sailorMoonTargetPosition.position.x < sailorMoonEnding.transform.position.x)
        {
            Puppet2D_GlobalControl control = sailorMoonEnding.GetComponent<Puppet2D_GlobalControl>();

            if (control != null)
            {
                control.flip = true;
            }
        }
    }

    private void StartEndingAnimation()
    {
        sailorMoonEnding.SetActive(false);
        obrotraEnding.SetActive(false);

        animator.gameObject.SetActive(true);
        // The length of the current state on layer 0 sets the wait before GAME_COMPLETED.
        StartCoroutine(AnimationCompleted(animator.GetCurrentAnimatorStateInfo(0).length));
    }

    private System.Collections.IEnumerator AnimationCompleted(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }
}
