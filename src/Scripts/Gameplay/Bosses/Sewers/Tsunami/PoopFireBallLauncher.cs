/*
 * Gathers every PoopFireball under this object at Init, including inactive ones. Once
 * LaunchFireballs is called, it activates them one at a time every fireRate seconds in a repeating
 * cycle until StopFireBalls. Time counts only while the game is not paused.
 */
using UnityEngine;

public class PoopFireBallLauncher : MonoBehaviour {

    public float fireRate = 5f;

    bool startFire;
    int index;

    float timer;

    PoopFireball[] fireBalls;

    void Update ()
    {
        if (!GamePlayManager.GameIsPaused && startFire) {
            timer += Time.deltaTime;

            if (timer > fireRate) {
                // Wrapping before use gives the order 0, 1, …, n-1, 0. Init must have run first so
                // the array exists.
                if (index == fireBalls.Length) {
                    index = 0;
                }

                fireBalls [index++].ActivateFireball ();

                timer = 0;
            }
        }
    }

    public void Init (GamePlayManager gameplayManager)
    {
        fireBalls = GetComponentsInChildren<PoopFireball> (true);

        foreach (PoopFireball fireball in fireBalls) {
            fireball.Init (gameplayManager);
        }
    }

    public void LaunchFireballs ()
    {
        startFire = true;
    }

    public void StopFireBalls ()
    {
        startFire = false;
    }
}
