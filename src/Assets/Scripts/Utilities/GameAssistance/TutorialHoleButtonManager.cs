using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Restricts input to the named target buttons while the enclosing popup is open.
/// </summary>
public class TutorialHoleButtonManager : MonoBehaviour
{
	public Button Target;
	public string[] TargetsName; //To fix hole position when targeting multiple buttons
	public bool disableButtons = true; //set to false to disable manager functionality.

	Dictionary<Button, bool> ButtonStates; //To store a bunch of buttons and their interactable state
	
	Button[] buttons; //All Buttons in game
	
	// Use this for initialization
	void Start ()
	{
		SetupTarget();
		
		// A null ButtonStates means some target was not found yet, so the search repeats every 0.3
		// seconds.
		if(ButtonStates == null)
		{
			InvokeRepeating("SetupTarget", 0f, 0.3f); //Repeat every 0.3 seconds
		}
	}

	void SetupTarget()
	{
		// Every target has to be found in the same pass, and one missing target aborts the pass.
		// Target ends up holding the last one.
		foreach(string s in TargetsName)
		{
			GameObject target = GameObject.Find(s);

			if(target == null) 
			{
				return;
			}

			Target = target.GetComponent<Button>();

			if(Target == null) 
			{
				return;
			}
			
			// Removing before adding keeps repeated passes from stacking duplicate listeners.
			Target.onClick.RemoveListener(OnTargetClicked);
			Target.onClick.AddListener(OnTargetClicked);
		}
		
		// Stops the repeating search once every target is wired.
		CancelInvoke();
		
		CaptureStateAndDisable();
	}
	
	/// <summary>
	/// Raises the target clicked event.
	/// </summary>
	void OnTargetClicked()
	{
		GetComponentInParent<InfoPopup>().Close();

		RestoreState();
	}
	
	/// <summary>
	/// Captures the state and disable.
	/// </summary>
	void CaptureStateAndDisable()
	{
		ButtonStates = new Dictionary<Button, bool>(); //To avoid getting destroyed buttons that loads a next scene for instance.
		buttons = FindObjectsOfType<Button>();
		
		if(disableButtons)
		{
			//disable all
			foreach(Button button in buttons)
			{
				ButtonStates[button] = button.interactable;
				button.interactable = false;
			}
			
			//enable targets only
			foreach(string s in TargetsName)
			{
				// Targets are re-enabled after the blanket disable. The Find relies on SetupTarget
				// having just located each one.
				GameObject.Find(s).GetComponent<Button>().interactable = true;
			}
		}
	}
	
	void RestoreState()
	{
		if(disableButtons)
		{
			foreach(Button button in buttons)
			{
				if(button == null) continue;
				
				// Restores only the buttons captured earlier. When disableButtons is false,
				// nothing was captured and nothing is restored.
				button.interactable = ButtonStates[button];
			}	
		}
	}
}
