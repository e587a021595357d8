using UnityEngine;

public class GameplayPanel : MonoBehaviour
{
    public bool logScreen = false;

    protected GameManager gameManager;
    protected PanelManager panelManager;
    private RectTransform rectTransform;

    public string PanelName { get; private set; }

    public object[] Parameters { get; private set; }

    public RectTransform UIRectTransform { get { return rectTransform; } }

    public void Init(GameManager gameManager, PanelManager panelManager)
    {
        this.panelManager = panelManager;
        rectTransform = transform as RectTransform;
        rectTransform.SetParent(panelManager.transform);
        rectTransform.SetAsLastSibling();
        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        this.gameManager = gameManager;
    }

    public virtual void Open(string panelName, params object[] parameters)
    {
        PanelName = panelName;
        Parameters = parameters;
        AnalyticsHelper.LogUIScreen(transform.name);
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        panelManager.ClosePanel();
    }
}
