/*
 * Trigger area that shows the press-B marker to a Player whose child collider is tagged
 * "InteractiveCollider", keeps the marker facing the player's direction while they stay, and fires
 * an assignable one-shot callback when the action button is pressed inside. Unlike the plain
 * interactable area, a stay call both finds the player and acts in the same frame. Leaving the
 * area hides the marker, runs OnExitAction and, by default, closes the current pop-up and panel.
 * The player and the marker transform are each looked up once and then cached.
 */
using InControl;
using System;
using UnityEngine;

public class PressBToActivateArea : MonoBehaviour
{
    /// <summary>
    /// One-shot callback: it runs on the first action press inside the area and is then set to
    /// null, so a caller must assign it again before another press does anything.
    /// </summary>
    public Action _onPressBAction;

    private Player player;
    /// <summary>
    /// Fetched once from the cached player's animator and reused on every later stay call.
    /// </summary>
    private Transform _pressBAnimatorTransform;

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            if (player == null)
                player = other.GetComponentInParent<Player>();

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
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }
            if (player != null)
            {
                ChangeMarkerSide(player);
                CheckForPlayerActionInput();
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
    {
        PopUpManager.Instance.ClosePopUp();
        PanelManager.Instance.ClosePanel();
    }

    protected virtual void OnStayAction()
    { }

    private void ChangeMarkerSide(Player player)
    {
        if (_pressBAnimatorTransform == null)
            _pressBAnimatorTransform = player.PlayerAnimator.pressBAnimator.transform;

        Vector3 scale = _pressBAnimatorTransform.parent.localScale;
        if (player.Direction == Vector3.left)
        {
            scale.x = -1;
        }
        else
        {
            scale.x = 1;
        }
        _pressBAnimatorTransform.parent.localScale = scale;
    }

    private void CheckForPlayerActionInput()
    {
        // GetButtonDown is true only on the frame the button goes down, so holding it does not
        // repeat the action.
        if (InputController.GetButtonDown(ControllerHandler.currentController.Action))
        {
            // The marker is hidden on every press, even when no callback is assigned.
            player.PlayerAnimator.PressB(false);
            if (_onPressBAction != null)
            {
                _onPressBAction();
                _onPressBAction = null;
            }
        }
    }

    private void OnDestroy()
    {
        // Dropping the callback keeps this destroyed area from holding whatever the delegate
        // refers to.
        _onPressBAction = null;
    }
}
