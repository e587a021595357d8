/*
 * Closes a tutorial info popup as soon as the player performs one chosen input action. The
 * inspector field picks a static event on PlayerInput or PlayerBeastInput. OnEnable subscribes the
 * handler to that event and OnDisable removes it. When the event fires, the handler detaches
 * itself and closes the nearest InfoPopup found on this object or its ancestors.
 */
using UnityEngine;

public class TutorialHolePlayerInputObserver : MonoBehaviour
{
	/// <summary>
	/// Values with the word Beast map to PlayerBeastInput events; the other values the switches
	/// handle map to PlayerInput events.
	/// </summary>
	public enum ObserveEvent
	{
		Event_AttackButtonPressed,
		Event_ActionButtonPressed,
		Event_WeaponSwapButtonPressed,
		Event_JoystickDragged,
		Event_StoreWeaponTypePressed, //parametered to which weapon type
		Event_AttackButtonHoldedDown,
		Event_ActionButtonHoldedDown,
		Event_BeastButtonPressed,
		Event_BeastButtonHoldedDown,
		Event_JoystickAndActionButtonsPressed,
	};

	/// <summary>
	/// Read by both OnEnable and OnDisable, so changing it while the component is enabled makes
	/// OnDisable remove the handler from a different event than the one it was added to.
	/// </summary>
	public ObserveEvent ObserveWhichEvent;

	/// <summary>
	/// Subscribing here rather than in Start re-arms the observer each time the popup object is
	/// re-enabled.
	/// </summary>
	void OnEnable()
	{
		switch(ObserveWhichEvent)
		{
			case ObserveEvent.Event_AttackButtonPressed: PlayerInput.Event_AttackButtonPressed += OnEventObserved; break;
			case ObserveEvent.Event_ActionButtonPressed: PlayerInput.Event_ActionButtonPressed += OnEventObserved; break;
			case ObserveEvent.Event_WeaponSwapButtonPressed: PlayerInput.Event_WeaponSwapButtonPressed += OnEventObserved; break;
			case ObserveEvent.Event_JoystickDragged: PlayerInput.Event_JoystickDragged += OnEventObserved; break;
			case ObserveEvent.Event_AttackButtonHoldedDown: PlayerInput.Event_AttackButtonHoldedDown += OnEventObserved; break;
			case ObserveEvent.Event_ActionButtonHoldedDown: PlayerInput.Event_ActionButtonHoldedDown += OnEventObserved; break;
			case ObserveEvent.Event_BeastButtonPressed: PlayerBeastInput.Event_BeastButtonPressed += OnEventObserved; break;
			case ObserveEvent.Event_BeastButtonHoldedDown: PlayerBeastInput.Event_BeastButtonHoldedDown += OnEventObserved; break;
			case ObserveEvent.Event_JoystickAndActionButtonsPressed: PlayerInput.Event_JoystickAndActionButtonsPressed += OnEventObserved; break;
		}
	}

	void OnDisable()
	{
		switch(ObserveWhichEvent)
		{
			case ObserveEvent.Event_AttackButtonPressed: PlayerInput.Event_AttackButtonPressed -= OnEventObserved; break;
			case ObserveEvent.Event_ActionButtonPressed: PlayerInput.Event_ActionButtonPressed -= OnEventObserved; break;
			case ObserveEvent.Event_WeaponSwapButtonPressed: PlayerInput.Event_WeaponSwapButtonPressed -= OnEventObserved; break;
			case ObserveEvent.Event_JoystickDragged: PlayerInput.Event_JoystickDragged -= OnEventObserved; break;
			case ObserveEvent.Event_AttackButtonHoldedDown: PlayerInput.Event_AttackButtonHoldedDown -= OnEventObserved; break;
			case ObserveEvent.Event_ActionButtonHoldedDown: PlayerInput.Event_ActionButtonHoldedDown -= OnEventObserved; break;
			case ObserveEvent.Event_BeastButtonPressed: PlayerBeastInput.Event_BeastButtonPressed -= OnEventObserved; break;
			case ObserveEvent.Event_BeastButtonHoldedDown: PlayerBeastInput.Event_BeastButtonHoldedDown -= OnEventObserved; break;
			case ObserveEvent.Event_JoystickAndActionButtonsPressed: PlayerInput.Event_JoystickAndActionButtonsPressed -= OnEventObserved; break;
		}
	}

	/// <summary>
	/// Removes itself from every event, not just the selected one, so a single action closes the
	/// popup once even if more input arrives before OnDisable runs.
	/// </summary>
	void OnEventObserved()
	{
		PlayerInput.Event_AttackButtonPressed -= OnEventObserved;
		PlayerInput.Event_ActionButtonPressed -= OnEventObserved;
		PlayerInput.Event_WeaponSwapButtonPressed -= OnEventObserved;
		PlayerInput.Event_JoystickDragged -= OnEventObserved;
		PlayerInput.Event_AttackButtonHoldedDown -= OnEventObserved;
		PlayerInput.Event_ActionButtonHoldedDown -= OnEventObserved;
		PlayerBeastInput.Event_BeastButtonPressed -= OnEventObserved;
		PlayerBeastInput.Event_BeastButtonHoldedDown -= OnEventObserved;
		PlayerInput.Event_JoystickAndActionButtonsPressed -= OnEventObserved;

		// GetComponentInParent checks this GameObject first, then its ancestors; if none is found
		// nothing closes, but the handler stays detached until the next OnEnable.
		InfoPopup popupFeedback = GetComponentInParent<InfoPopup>();

		if(popupFeedback != null)
		{
			popupFeedback.Close();
		}
	}

	/// <summary>
	/// Overload for events that pass a WeaponType; it ignores the argument, does not unsubscribe,
	/// and only closes the parent popup.
	/// </summary>
	void OnEventObserved(WeaponType weaponType)
	{
		InfoPopup popupFeedback = GetComponentInParent<InfoPopup>();
		
		if(popupFeedback != null)
		{
			popupFeedback.Close();
		}
	}
}
