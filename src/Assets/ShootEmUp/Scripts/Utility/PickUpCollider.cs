using UnityEngine;

/// <summary>
/// Triggers pickups that enter this 2D trigger. Only objects tagged "PickUp" with a PickUpBase are
/// checked, and a pickup's action runs only when its id is in triggers and a player is assigned.
/// </summary>
public class PickUpCollider : MonoBehaviour
{
    public PlayerBase player;
    public PickUpBase.ID [] triggers;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.CompareTag("PickUp"))
        {
            PickUpBase pickUp =  other.GetComponent<PickUpBase>();
	        if(pickUp != null)
	        {
                // The loop stops at the first matching id, so a pickup acts at most once per entry
                // even if triggers lists its id twice.
                foreach (var item in triggers)
                {
                    if (item == pickUp.id)
                    {
                        // With no player, a matching pickup is ignored but the loop still stops.
                        if (player != null)
                        {
                            pickUp.PickUpAction(player);
                        }
                        break;
                    }
                }
	        }
        }
    }
    
}
