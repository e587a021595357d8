/*
 * Loading screen that, on Awake, shows a random tip and a random image loaded from Resources,
 * using the image's name as the title. Every frame, it fills loadingBar from two progress values
 * and swaps the tip every tipRate seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingPanel : MonoBehaviour
{
    public int imagesToLoad = 3;
    public Text tipsText;
    public Text title;
    public Image loadingBar;
    public Image loadingImage;

    /// <summary>
    /// Starting at 0.8 makes the first tip swap come after 3.2 seconds, with later swaps every 4.
    /// </summary>
    float timer = 0.8f;
    float tipRate = 4f;
    string[] images =
    {
        "Asmund", "Cock Sock", "Hesus Toast", "Jet Fister",
        "Lightsaver","Raging Rabbit", "Sonic Screwer",
        "Sparkle Stick", "Thaws Hammer"
    };

    protected void Awake()
    {
        GetTip();

        var randomIndex = Random.Range(0, images.Length);

        var imageName = images[randomIndex];
        
        // Each name must match a sprite under Resources/Loading Images.
        loadingImage.sprite = (Sprite)Resources.Load("Loading Images/" + imageName, typeof(Sprite));
        title.text = imageName;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // Example: LoadProgress 0.5 and UnLoadProgress 1 clamp to 0.5 and 0.2, giving a fill of
        // 0.7.
        float mapLoaded = Mathf.Clamp(LoadingManager.LoadProgress, 0.2f, 1f);
        float gameLoaded = Mathf.Clamp(LoadingManager.UnLoadProgress, 0f, 0.2f);

        if (loadingBar != null)
            loadingBar.fillAmount = gameLoaded + mapLoaded;

        if (timer > tipRate)
        {
            GetTip();
            timer = 0;
        }
    }

    private void GetTip()
    {
        // The integer Random.Range excludes its upper bound, and TipList must not be empty.
        int id = Random.Range(0, GameManager.Instance.tipsLoader.TipList.Count);
        tipsText.text = GameManager.Instance.tipsLoader.TipList[id];
    }
}
