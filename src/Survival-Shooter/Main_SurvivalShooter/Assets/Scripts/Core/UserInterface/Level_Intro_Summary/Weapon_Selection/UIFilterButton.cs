using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFilterButton : MonoBehaviour
{
    public delegate void FilterByDelegate(UIWeaponFilter.Filters filter);

    public UIWeaponFilter.Filters filterID;

    private bool isPressed;

    public bool IsPressed
    {
        get { return isPressed; }
    }

    public static event FilterByDelegate Event_FilterApplied;

    private Sprite unPressedSprite;
    
    private Button button;

    void Awake()
    {
        button = GetComponent<Button>();
    }

    void Start()
    {
        unPressedSprite = button.image.sprite;
    }

    public void ButtonPressed()
    {
        isPressed = true;
        button.image.sprite = button.spriteState.pressedSprite;

        if (Event_FilterApplied != null)
            Event_FilterApplied(filterID);

        AnalyticsHelper.WeaponEquip(AdActions.IS.FILTER, AdLabels.IS.DEFAULT,
            new Dictionary<string, object> { { "filter-name", filterID.ToString() } });
    }

    public void ResetButtton()
    {
        isPressed = false;
        button.image.sprite = unPressedSprite;
    }
}
