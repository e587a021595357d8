/*
 * Walks a UI tutorial through the button names in targetNames, one at a time. Start records every
 * Button under mainMenu and its interactable state. It then makes only the button whose GameObject
 * name matches the current name clickable, and passes that name to the hole. A click on that
 * button raises Event_ButtonPressed and moves to the next name. Deactivate puts back the recorded
 * states. Start must run before NextButton or Deactivate, because it fills buttons, buttonStates
 * and Target.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialHoleManager : MonoBehaviour
{
    public List<Button> buttons = new List<Button>();
    /// <summary>
    /// Cursor into targetNames, post-incremented as each name is taken. With three names it is 1
    /// after Start and 3 after the second advance.
    /// </summary>
    public int index;
    public string TargetName;
    public string[] targetNames;
    public TutorialHole hole;
    public Transform mainMenu;
    private Button Target;

    public delegate void HoleButtonDelegate(string buttonName);
    public static event HoleButtonDelegate Event_ButtonPressed;

    /// <summary>
    /// Built in Awake so it exists before Start fills it.
    /// </summary>
    private Dictionary<Button, bool> buttonStates;

    private void Awake()
    {
        buttonStates = new Dictionary<Button, bool>();
    }

    private void Start()
    {
        CollectButtons();
        // Needs at least one entry in targetNames, since index 0 is read without a length check.
        TargetName = hole.TargetName = targetNames[index++];
        SetupTarget();
        hole.SetTarget();
    }

    public void Activate()
    {
        hole.Activate();
    }

    public void Deactivate()
    {
        hole.DeActivate();
        ResetButtons();
    }

    public void NextButton()
    {
        if(Event_ButtonPressed != null)
        {
            Event_ButtonPressed(TargetName);
        }
        // Once every name is used, clicks still raise the event with the last name, but the target
        // and its listener stay as they are.
        if (index < targetNames.Length)
        {   //remove listener old
            // Removed before Target is replaced, so a click on the previous button no longer
            // advances the sequence.
            Target.onClick.RemoveListener(OnTargetClicked);
            TargetName = hole.TargetName = targetNames[index++];
            SetupTarget();
            hole.SetTarget();
        }
    }

    private void SetupTarget()
    {
        // GameObject.Find returns only active objects. If it finds none, the buttons keep their
        // states and no listener is attached, though the hole still receives the new name.
        GameObject buttonGO = GameObject.Find(TargetName);
        if (buttonGO == null)
            return;
        Target = buttonGO.GetComponent<Button>();

        if (Target == null)
            return;

        DisableButtons();

        //attach listener new
        Target.onClick.AddListener(OnTargetClicked);  
    }

    private void DisableButtons()
    {
        foreach(Button button in buttons)
        {
            if(button != null)
            {
                // The match is by GameObject name, so every collected button sharing the target's
                // name stays clickable.
                if(button.name != TargetName)
                {
                    button.interactable = false;
                }
                else
                {
                    button.interactable = true;
                }
            }
        }
    }

    private void CollectButtons()
    {
        // includeInactive true also collects buttons that are currently hidden.
        Transform[] childen = mainMenu.GetComponentsInChildren<Transform>(true);

        foreach(Transform child in childen)
        {
            Button childButton = child.GetComponent<Button>();
            if(childButton != null)
            {
                buttons.Add(childButton);
                // Indexer assignment, so a button seen twice does not throw and keeps its first
                // value.
                buttonStates[childButton] = childButton.interactable;
            }
        }
    }

    private void ResetButtons()
    {
        foreach (Button button in buttons)
        {
            if (button != null)
            {
                button.interactable = buttonStates[button];
            }
        }
    }

    private void OnTargetClicked()
    {
        NextButton();
    }
}
