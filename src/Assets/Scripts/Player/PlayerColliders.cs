/*
 * Holds the player's pickup, interaction and block colliders and switches them. Dodging toggles
 * only the interaction collider, while ToggleColliders switches all three together.
 */
using UnityEngine;

public class PlayerColliders : MonoBehaviour
{
    public Collider2D pickUpCollider;
    public Collider2D interactiveCollider;
    public CircleCollider2D blockCollider;
   
    private PlayerBase _player;

    #region Properties
    public PlayerBase Player
    {
        get
        {
            return _player;
        }
    }
    #endregion

    /// <summary>
    /// Stores the owning player so collider callbacks can reach it through Player.
    /// </summary>
    public void Init(PlayerBase player)
    {
        _player = player;
    }

    public void DodgeColliders(bool active)
    {
        interactiveCollider.enabled = active;
    }

    public void ToggleColliders(bool active)
    {
        pickUpCollider.enabled = active;
        blockCollider.enabled = active;
        interactiveCollider.enabled = active;
    }
}
