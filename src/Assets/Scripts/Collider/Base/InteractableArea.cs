/*
 * Base trigger area that reacts to colliders tagged "InteractiveCollider" whose parents hold a
 * Player. On enter it runs OnEnterAction and shows the press-B marker. While the player stays, it
 * keeps the marker facing the player's direction and, whenever the player can interact, runs
 * OnStayAction, hides the marker and reports the interaction. On exit it hides the marker and runs
 * OnExitAction. The first Player found is cached and reused for every later event, and subclasses
 * fill in the three empty hooks.
 */
using UnityEngine;

public class InteractableArea : MonoBehaviour
{
    Player player;

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }
            if (player != null)
            {
                OnEnterAction();
                player.PlayerAnimator.PressB(true);
            }
        }
    }

    protected virtual void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            // On the stay call that first finds the player, the else-if skips both the interaction
            // and the marker update until the next stay call.
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }
            else if (player != null)
            {
                if (player.CanInteract)
                {
                    OnStayAction();
                    player.PlayerAnimator.PressB(false);
                    player.PlayerInteracted();
                }
                ChangeMarkerSide(player);
            }
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }
            if (player != null)
            {
                player.PlayerAnimator.PressB(false);
                OnExitAction();
            }
        }
    }

    protected virtual void OnEnterAction()
    { }

    protected virtual void OnExitAction()
    { }

    protected virtual void OnStayAction()
    { }

    private void ChangeMarkerSide(Player player)
    {
        Vector3 scale = player.PlayerAnimator.pressBAnimator.transform.parent.localScale;
        if (player.Direction == Vector3.left)
        {
            // Setting x to exactly -1 or 1 mirrors the marker's parent toward the facing side and
            // replaces any other x scale it had.
            scale.x = -1;
        }
        else
        {
            scale.x = 1;
        }
        player.PlayerAnimator.pressBAnimator.transform.parent.localScale = scale;
    }
}
