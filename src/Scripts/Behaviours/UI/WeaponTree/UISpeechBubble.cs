/*
 * Sets the text of a single speech-bubble Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpeechBubble : MonoBehaviour {

    public Text bubble;

	public void UpdateBubbleText(string text)
    {
        bubble.text = text;
	}
}
