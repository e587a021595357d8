/*
 * Runs the flush wave: StartTsunami shows it, enables its collision child and fires the Play
 * trigger. When the child catches the player, Assign disables the player and remembers its
 * original parent. LeavePlayer restores that parent, moves the player to (xPosition, 0, 0) and
 * reactivates it. The wave's animator freezes and resumes with pause events.
 */
using UnityEngine;

public class PoopTsunami : MonoBehaviour, EventListener {

	const string play = "Play";

    public PoopTsunamiCollision tsunamiCollision;

	Animator animator;

	PlayerBase _player;

	Transform transformationCntroller;
	
	public float xPosition = -30f;
 
	void Awake ()
	{
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
		animator = GetComponent<Animator> ();
	}

	public void StartTsunami ()
	{
		gameObject.SetActive (true);

        tsunamiCollision.ToggleCollider (true);
		animator.SetTrigger (play);
	}

	public void Assign (PlayerBase player)
	{
	   _player = player;
       _player.isActive = false;
       transformationCntroller = player.transform.parent;
	}

	void LeavePlayer ()
	{
		// Does nothing when no player was caught, and clears _player so a repeat call also does
		// nothing.
		if (_player != null) {
			_player.transform.SetParent (transformationCntroller);
			_player.transform.position = new Vector3 (xPosition, 0, 0);
            _player.isActive = true;
			_player = null;
		}
	}

    void GameIsPaused (BaseEvent bEvent)
    {
        E_GameIsPaused e = bEvent as E_GameIsPaused;

        if (e.PauseGame) {
            if (animator != null) {
                animator.speed = 0;
            }           
            
        } else {
            if (animator != null) {
                animator.speed = 1;
            }
        }
    }
}
