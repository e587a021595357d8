/*
 * Colours a Text to show whether its Toggle is on. The starting colour comes from the Toggle's
 * state in Start, and a UI sound plays on every ChangeColor call, including that first one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleText : MonoBehaviour {

	public Text text;
	public Color normalColor;
	public Color selectedColor;
	Toggle toggle;
	
	void Awake () {
		if (text == null) {
			text = GetComponent<Text> ();
		}
		toggle = GetComponent<Toggle> ();
	}
	
	void Start () {
		ChangeColor (toggle.isOn);
	}
	
	public void ChangeColor (bool isOn) {
		PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound (UIAudio.General);
		if (isOn) {
			text.color = selectedColor;
		} else {
			text.color = normalColor;
		}
	}

}
