/*
 * Switches the laser shooter by where the player is. While the player's CircleCollider2D is inside
 * this trigger the shooter is off; on leaving, the shooter is turned on again with the player as
 * its target.
 */
using UnityEngine;

public class CycleTrapCollider : MonoBehaviour, EventListener
{
    private Collider2D myCollider;
    private CycleTrapLaserShooter shooter;
    GamePlayManager gameplayManager;
    
    public void Init(GamePlayManager gameplayManager, CycleTrapLaserShooter shooter)
    {
        this.gameplayManager = gameplayManager;
        this.shooter = shooter;

        myCollider = GetComponent<Collider2D>();
    }

    public void Activate(bool activate)
    {
        myCollider.enabled = activate;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            // Only the circle collider counts, so other collider types on the player do not toggle
            // the shooter.
            if (other is CircleCollider2D)
            {
                shooter.Activate(false, gameplayManager.PlayerManager.Player.transform);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (other is CircleCollider2D)
            {
                shooter.Activate(true, gameplayManager.PlayerManager.Player.transform);
            }
        }
    }
}
