/*
 * Slides a mission row in horizontally from one side of the screen to x = 0. The side comes from
 * the row's index.
 */
using UnityEngine;

public class UIMissionAnimation : MonoBehaviour {

	public LeanTweenType animationType;

	float targetPosition;
	float speed = 0.2f;
	float delay = 0.5f;

	RectTransform rectTrans;

	void Awake () {
		rectTrans = GetComponent<RectTransform> ();
	}

	/// <summary>
	/// Index 1 starts at x = +2280 and indices 0 and 2 start at -2280; the slide begins after 0.5 s
	/// and lasts 0.2 s. Any other index keeps the previous targetPosition, which is 0 on the first
	/// call, so the row does not move.
	/// </summary>
	public void Init (int position) {

		switch(position){
			case 0:
				targetPosition = -2280f;
				break;
			case 1:
				targetPosition =  2280f;
				break;
			case 2:
				targetPosition = -2280f;
				break;
		}

		rectTrans.anchoredPosition = new Vector2 (targetPosition, rectTrans.anchoredPosition.y);
		AnimationIn ();
	}

	public void AnimationIn() {
		LeanTween.moveX (rectTrans, 0f, speed).setEase (animationType).setDelay (delay);
	}

	public void AnimationOut() {
		// Sends the row back to the same side it came in from.
		LeanTween.moveX (rectTrans, targetPosition, speed).setEase (animationType);
	}
}
