/*
 * Shows a chicken reward icon: tinted by lock state, a flare that can be switched on, and a reward
 * amount label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldChicken : MonoBehaviour 
{
    public Color normalColor;
    public Color shadedColor;
    public Image flare;
    public Image Chicken;
    public Text rewardText;

    public void SetColor(bool unlock)
    {
        // Unlocked uses normalColor; locked uses shadedColor.
        if (unlock)
            Chicken.color = normalColor;
        else
            Chicken.color = shadedColor;
    }

    public void ActivateFlare()
    {
        // Nothing in this class turns the flare off again.
        this.flare.enabled = true;
    }

    public void UpdateReward(int reward)
    {
        rewardText.text = reward.ToString();
    }
}
