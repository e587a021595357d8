using UnityEngine;

public class UIWeaponFilter : MonoBehaviour, EventListener
{
    public enum Filters{ COMMON, RARE, LEGENDARY, FISTS, SHORT, MEDIUM, LONG, THROW, FAVOURITE }

    public GameObject content;

    private bool isOn;
    private RectTransform rectTransform;

    private Vector3 initialPosition;

    private UIFilterButton[] filterButtons;

    private Filters selectedFilter;

    void Awake()
    {
        if (content != null)
        {
            rectTransform = transform as RectTransform;
            filterButtons = GetComponentsInChildren<UIFilterButton>();
            Eve.Listen<E_UIWeaponSelected>(UIWeaponSlot_Event_ButtonPressed, this);
        }
    }

    void OnEnable()
    {
        if (content != null)
        {
            UIFilterButton.Event_FilterApplied += WeaponSelection_Event_FilterApplied;
        }
    }

    void Start()
    {
        if (content != null)
        {
            initialPosition = rectTransform.anchoredPosition;
            content.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (content != null)
        {
            rectTransform.anchoredPosition = initialPosition;
            UIFilterButton.Event_FilterApplied -= WeaponSelection_Event_FilterApplied;
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "UIWeaponFilter");
    }

    public void ActivateFilterBar(bool toggle)
    {
        if (content != null)
        {
            if (!toggle && selectedFilter != Filters.FAVOURITE)
            {
                ResetButtons();
            }
            content.SetActive(toggle);
        }
    }

    public void OpenFilterBar()
    {
        if (!isOn)
        {
            LeanTween.move(rectTransform, new Vector3(0, -20), 0.1f);
        }
        else
        {
            LeanTween.move(rectTransform, new Vector3(0, initialPosition.y), 0.1f);
        }

        isOn = !isOn;
    }

    public void FilterPressed()
    {
        OpenFilterBar();
        ResetButtons();
    }

    private void ResetButtons()
    {
        foreach (UIFilterButton button in filterButtons)
        {
            if (button.IsPressed)
            {
                button.ResetButtton();
            }
        }
    }

    private void UIWeaponSlot_Event_ButtonPressed(BaseEvent bEvent)
    {
        if (isOn)
        {
            OpenFilterBar();
        }
    }

    private void WeaponSelection_Event_FilterApplied(Filters filter)
    {
        selectedFilter = filter;
    }
}
