/*
 * Smoke effect that shows itself at a given position and reports to OnAnimationComplete when the
 * smoke animation ends.
 */
using System;
using UnityEngine;

public class WeaponCollectionStampSmoke : MonoBehaviour
{
    public Action OnAnimationComplete;
    private Vector3 initialPosition;   

    void OnDisable()
    {
        gameObject.SetActive(false);
    }  

    public void Play(Vector3 position)
    {        
        gameObject.SetActive(true);
        this.transform.position = position;
    }

    public void OnSmokeAnimationComplete()
    {
        if (OnAnimationComplete != null)
            OnAnimationComplete();
    }
}
