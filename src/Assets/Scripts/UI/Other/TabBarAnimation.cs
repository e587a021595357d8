using UnityEngine;

//This is the Animation used in the Shop to move the TopBar on and off the screen
public class TabBarAnimation : MonoSingleton<TabBarAnimation>
{
	private RectTransform rectTransform;
	private Vector3 initialPosition;

	void Awake ()
	{
		rectTransform = transform as RectTransform;
	}

	void Start ()
	{
		// Captured in Start, after Awake has set rectTransform, so Show returns to the layout
		// position.
		initialPosition = rectTransform.anchoredPosition;
	}

	public void Show ()
	{
		LeanTween.move (rectTransform, initialPosition, 0.1f);
	}

	public void Hide ()
	{
		// Hidden means a fixed anchored position of 250 on x. Both moves take 0.1 s.
		LeanTween.move (rectTransform, new Vector3 (250f, 0), 0.1f);
	}

}
