using UnityEngine;
using UnityEngine.UI;

public class TabButton : MonoBehaviour {
    public MainMenuTabNavigation.TabID ID;
    public RectTransform myRectTransform;
    public Button myButton;

    private Vector3 initialPosition;
    public float moveToY = 15;
    public float speed = 0.01f;

    void Awake()
    {
        initialPosition = myRectTransform.anchoredPosition;
    }

    public void OpenTab()
    {
        MonoSingleton<MainMenuManager>.Instance.TabNavigation.OpenTab(ID);
    }

    public void ActivateTab()
    {
        LeanTween.move(myRectTransform, new Vector3(
            myRectTransform.anchoredPosition.x,
            myRectTransform.anchoredPosition.y - moveToY), speed);
        myButton.interactable = false;
    }

    public void ResetTab()
    {
        LeanTween.move(myRectTransform, initialPosition, speed);
        myButton.interactable = true;
    }
}
