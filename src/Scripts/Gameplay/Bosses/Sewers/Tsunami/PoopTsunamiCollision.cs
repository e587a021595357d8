/*
 * Acts as a trigger on the wave. When the player enters, it hands the player to the tsunami and
 * parents it here so the wave carries it along. It then disables itself so only one catch happens
 * until ToggleCollider turns it back on.
 */
using UnityEngine;

public class PoopTsunamiCollision : MonoBehaviour {

    public PoopTsunami tsunami;

    Collider2D myCollider;

    void Awake ()
    {
        myCollider = GetComponent<Collider2D> ();
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Player") {
            if (tsunami != null) {

                PlayerBase player = other.GetComponent<PlayerBase> ();

				if (player != null) {
					// Assign runs before reparenting so the tsunami records the player's original
					// parent.
					tsunami.Assign (player);
					player.transform.SetParent (transform);
					myCollider.enabled = false;
				}                
            }
        }
    }
    
	public void ToggleCollider (bool state)
	{
		myCollider.enabled = state;
	}
}
