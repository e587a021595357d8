/*
 * Handles the first finale animation. Init hides it and keeps a one-shot callback. Activate moves
 * it to the given x and y, keeping its own z, and shows it. AnimationCompleted hides it and fires
 * the callback once.
 */
using System;
using UnityEngine;

public class TowerRound10FinalePart1 : MonoBehaviour
{
    private Action onAnimationComplete;

    public void Init(Action action)
    {
        onAnimationComplete = action;
        gameObject.SetActive(false);
    }

    public void Activate(Vector3 position)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        gameObject.SetActive(true);
    }

    void AnimationCompleted()
    {
        gameObject.SetActive(false);

        if (onAnimationComplete != null)
        {
            onAnimationComplete();
            onAnimationComplete = null;
        }
    }
}
