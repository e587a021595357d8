/*
 * Swaps the back button sprite to backImage in the Battlelab and SlaughterHouse scenes. The Image
 * is fetched in Awake so Start can use it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeBackButtonImage : MonoBehaviour
{
    public Sprite backImage;
    private Image backButtonImage;
    // Use this for initialization
    void Awake()
    {
        backButtonImage = GetComponent<Image>();
    }
    void Start () 
    {
		if(backButtonImage != null)
        {
            if (LoadingManager.ActiveScene == "Battlelab" || LoadingManager.ActiveScene == "SlaughterHouse")
            {
                backButtonImage.sprite = backImage;
            }
        }
	}
}
