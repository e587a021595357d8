/*
 * Shows hard or soft currency in a label and each frame eases the shown number toward HCSystem's
 * current amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class HCDisplayRenderer : MonoBehaviour
{
    public Text Label;
    public HCType DType;

    float DisplayedValue = 0;
    float timer;
    float duration = 3;

    void Start()
    {
        DisplayedValue = (DType == HCType.HC) ? HCSystem.AvailableHC : HCSystem.AvailableSC;

        Render();
    }

    // Update is called once per frame
    void Update()
    {
        // A DType other than HC or SC never updates after Start.
        if (DType == HCType.HC)
        {
            if (DisplayedValue == HCSystem.AvailableHC)
            {
                return;
            }

            timer += Time.deltaTime;
            float factor = timer / duration;

            // Lerps from the shown value with a growing factor, so the number eases out and lands
            // exactly on the target once timer reaches 3 seconds. For example, going from 0 toward
            // 100 with 0.1 s frames, the first step shows 3.33.
            DisplayedValue = Mathf.Lerp(DisplayedValue, HCSystem.AvailableHC, factor);
            Render();
            
            if(DisplayedValue == HCSystem.AvailableHC)
            {
                // Resetting timer only on arrival lets the next change start again from factor
                // zero.
                timer = 0;
            }
        }
        else if (DType == HCType.SC)
        {
            if (DisplayedValue == HCSystem.AvailableSC)
            {
                return;
            }

            timer += Time.deltaTime;
            float factor = timer / duration;

            DisplayedValue = Mathf.Lerp(DisplayedValue, HCSystem.AvailableSC, factor);
            Render();
            
            if (DisplayedValue == HCSystem.AvailableSC)
            {
                timer = 0;
            }
        }
    }

    void Render()
    {
        Label.text = Mathf.RoundToInt(DisplayedValue).ToString();
    }
}
