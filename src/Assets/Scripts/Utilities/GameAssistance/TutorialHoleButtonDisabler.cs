/*
 * Keeps the player to one named button. At Start it records the interactable state of every other
 * Button in the scene and disables them. A click on the target closes the parent InfoPopup and
 * restores those states. If the target or its Button is missing at Start, nothing is disabled and
 * no retry happens. Buttons are matched by name, so any button named TargetName stays active.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialHoleButtonDisabler : MonoBehaviour
{
	public string TargetName;
	
	Dictionary<Button, bool> ButtonStates;
	
	Button[] buttons;
	
	Button Target;
	
	void Awake()
	{
		ButtonStates = new Dictionary<Button, bool>();
	}
	
	// Use this for initialization
	void Start ()
	{
		SetupTarget();
	}
	
	void SetupTarget()
	{
		GameObject target = GameObject.Find(TargetName);

		if(target == null) return;

		Target = target.GetComponent<Button>();

		if(Target == null) return;
		
		// Stops any pending Invoke or InvokeRepeating on this component.
		CancelInvoke();
		
		CaptureStateAndDisable();
		
		Target.onClick.AddListener(() => 
			                { 
				OnTargetClicked(); 
			});
	}
	
	void CaptureStateAndDisable()
	{
		buttons = FindObjectsOfType<Button>();
		
		foreach(Button button in buttons)
		{
			if(button == null) continue;
			
			if(button.name != TargetName)
			{
				// The indexer overwrites any earlier entry for the same button.
				ButtonStates[button] = button.interactable;
				button.interactable = false;
			}
		}
	}
	
	void OnTargetClicked()
	{
		GetComponentInParent<InfoPopup>().Close();

		RestoreState();
	}
	
	void RestoreState()
	{
		foreach(Button button in buttons)
		{
			if(button == null) continue;
			
			if(button.name != TargetName)
			{				
				button.interactable = ButtonStates[button];
			}
		}	
	}
}
