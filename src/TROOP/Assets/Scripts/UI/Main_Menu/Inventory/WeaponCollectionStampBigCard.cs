/*
 * A large weapon card that flies onto a target slot. OnEnable stores the card's starting scale and
 * position, and OnDisable puts them back and hides the content, so each enable starts from the
 * same pose. Play sets up the card for a weapon and waits one second. It then tweens the card to
 * the target and scales it to 1. When the move ends, it waits 0.1 seconds and then fires
 * OnAnimationComplete.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class WeaponCollectionStampBigCard : UIWeaponCollectionSlot
{
    Transform currentTarget;
    public Action OnAnimationComplete;
    public GameObject content;

    float offsetY;
    float targetScale = 1f;
    float animationTime = 0.15f;

    private Vector3 initialScale;
    private Vector3 initialPosition;

	void OnEnable()
	{
        content.SetActive(false);
        initialScale = transform.localScale;
        initialPosition = transform.position;
	}

    void OnDisable()
    {        
        content.SetActive(false);
        transform.localScale = initialScale;
        transform.position = initialPosition;
    }

    public void Play(string weaponName, Transform target)
    {
        this.Init(weaponName, false);
        currentTarget = target;
        this.StartCoroutine(this.AnimationDelay());
    }

    private IEnumerator AnimationDelay()
    {
        yield return new WaitForSeconds(1f);

        content.SetActive(true);
        // The target keeps the target's x and y shifted by offsetY, and z becomes 0.
        var targetPosition = new Vector3(currentTarget.position.x, currentTarget.position.y + this.offsetY);

        // Only the move tween calls back on completion. The scale tween runs for the same 0.15
        // seconds.
        LeanTween.move(gameObject, targetPosition, this.animationTime).setEase(LeanTweenType.easeOutBack).setOnComplete(onAnimationComplete);
        LeanTween.scale(gameObject, new Vector3(this.targetScale, this.targetScale), this.animationTime).setEase(LeanTweenType.easeOutElastic);
    }

    private void onAnimationComplete(object obj)
    {
        StartCoroutine(DelayEnding());
    }

    private IEnumerator DelayEnding()
    {
        yield return new WaitForSeconds(0.1f);

        if (OnAnimationComplete != null)
            OnAnimationComplete();
    }
}
