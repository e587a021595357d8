/*
 * Colours an Image to show whether its Toggle is on. A UI sound plays each time the colour is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleImage : MonoBehaviour {

	public Image image;
	public Color normalColor;
	public Color selectedColor;
	public AudioClip audioClip;
	Toggle toggle;

	void Awake () {
		// If no image is assigned, the Image on this same object is used.
		if (image == null) {
			image = GetComponent<Image> ();
		}
		toggle = GetComponent<Toggle> ();
	}

	void Start () {
		// Sets the starting colour from the Toggle's state. This also plays the sound once.
		ChangeColor (toggle.isOn);
	}

	public void ChangeColor (bool isOn) {
		PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound (UIAudio.General);
		if (isOn) {
			image.color = selectedColor;
		} else {
			image.color = normalColor;
		}
	}

}
