/*
 * Shows the combo counter and sets the Animator trigger for each combo phase.
 */
using UnityEngine;


public class UICombo : MonoBehaviour
{
    const string Fail = "Fail";
    const string Start = "Start";
    const string Increase = "Increase";
    const string Critical = "Critical";

    public UnityEngine.UI.Text comboText;
    Animator myAnimator;

    void Awake() {
        myAnimator = GetComponent<Animator>();
    }
    public void ComboHit(Combo.ComboPhase combo, int count)
    {
        // Does nothing without an Animator, including leaving the text as it was.
        if (myAnimator != null)
        {
            // For example, a count of 3 shows "3 X". FAIL clears this again below.
            comboText.text = count + " X";
            switch (combo)
            {
                case Combo.ComboPhase.START:
                    myAnimator.SetTrigger(Start);
                    break;
                case Combo.ComboPhase.COMBO:
                    myAnimator.SetTrigger(Increase);
                    break;
                case Combo.ComboPhase.FAIL:
                    comboText.text = string.Empty;
                    myAnimator.SetTrigger(Fail);
                    break;
                case Combo.ComboPhase.CRITICAL:
                    myAnimator.SetTrigger(Critical);
                    break;
            }  
        }                
    }
}
