/*
 * Slides a panel in from an off-screen point each time it is enabled, and sends it back out when
 * it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeaderBoardPanelAnimation : MonoBehaviour {

	public LeanTweenType animationType;
	public Vector2 targetPosition;

	public float delay = 0.1f;

	float speed = 0.2f;
	Vector2 initialPosition;

	RectTransform rectTrans;

	/// <summary>
	/// The position set in the editor becomes the rest position. The panel is then parked at
	/// targetPosition so that the first OnEnable has somewhere to slide in from.
	/// </summary>
	void Awake() {
		rectTrans = GetComponent<RectTransform> ();
		initialPosition = rectTrans.anchoredPosition;
		rectTrans.anchoredPosition = targetPosition;
	}

	void OnEnable()
	{
		AnimationIn ();
	}

	void OnDisable()
	{
		AnimationOut();
	}

	public void AnimationIn() {
		// Slides in over 0.2 s, starting after the delay set in the inspector.
		LeanTween.move (rectTrans, initialPosition, speed).setEase (animationType).setDelay (delay);
	}

	public void AnimationOut() {
		LeanTween.move (rectTrans, targetPosition, speed).setEase (animationType);
	}
}
