/*
 * Keeps at most one popup open. LoadPopUp destroys any previous popup, instantiates the named
 * prefab from Resources under Prefabs/UI/Popups/, initialises it with the GameManager and this
 * manager, and opens it. ClosePopUp destroys it and clears the static isPopUpOn flag. Init must
 * supply the GameManager before popups are loaded.
 */
using UnityEngine;

public class PopUpManager : MonoSingleton<PopUpManager>
{
    private const string popUpsPath = "Prefabs/UI/Popups/";

    private PopUp lastPopup;

    private GameManager gameManager;

    public static bool isPopUpOn { get; private set; }

    public string ActivePopup
    {
        get
        {
            if (lastPopup != null)
            {
                return lastPopup.popup;
            }

            return string.Empty;
        }
    }

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public void LoadPopUp(string selectedPopup, string title = "", string message = "", System.Action closeAction = null, System.Action yesAction = null)
    {
        if (lastPopup != null)
        {
            GameObject.Destroy(lastPopup.gameObject);
        }

        PopUp reference = LoadPopUpFromResources(selectedPopup);

        // If no prefab exists at that path, nothing opens and isPopUpOn is left unchanged.
        if (reference != null)
        {
            reference.Open(selectedPopup,title, message, closeAction, yesAction);
            isPopUpOn = true;
        }
    }

    public void ClosePopUp()
    {
        if (lastPopup != null)
        {
            GameObject.Destroy(lastPopup.gameObject);
            lastPopup = null;
            isPopUpOn = false;
        }
    }

    private PopUp LoadPopUpFromResources(string selectedPopup)
    {
        PopUp popUpPrefab = Resources.Load<PopUp>(popUpsPath + selectedPopup);

        PopUp returnValue = null;

        if (popUpPrefab != null)
        {
            returnValue = GameObject.Instantiate(popUpPrefab);

            returnValue.Init(gameManager, this);

            // lastPopup is set before Open runs, so ActivePopup and ClosePopUp already see the new
            // popup.
            lastPopup = returnValue;
        }

        return returnValue;
    }
}
