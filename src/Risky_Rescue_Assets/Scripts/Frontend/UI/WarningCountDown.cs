/*
 * Shows a countdown sign with an animated counter and optional arrows. When arrows are used, their
 * layout is mirrored depending on the side the warning comes from.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningCountDown : MonoBehaviour {

	const string activate = "Activate";
	const string deactivate = "Deactivate";

	public Text counterText;
	public Animator animator;
	public Canvas canvas;
	public GameObject arrows;

	float counterPositionX;
	float arrowPositionX;

	bool enableArrows;

	/// <summary>
	/// The starting x positions are kept so the two layouts can be rebuilt from them on any later
	/// activation.
	/// </summary>
	void Awake () {
		counterPositionX = animator.transform.localPosition.x;
		if (arrows != null) {
			arrowPositionX = arrows.transform.localPosition.x;
		}
	}

	void Start () {
		canvas.worldCamera = Camera.main;
	}

	public void ActivateAnim (bool withArrows = false, WarningSignPosition side = WarningSignPosition.BOTTOM_RIGHT) {
		animator.SetTrigger (activate);

		enableArrows = withArrows;

		if (enableArrows && arrows != null) {
			Vector3 arrowScale = arrows.transform.localScale;
			Vector3 arrowPosition = arrows.transform.localPosition;
			Vector3 counterPosition = animator.transform.localPosition;

			// For BOTTOM_LEFT, the counter and the arrows swap x positions and the arrows are
			// flipped horizontally. Every other side uses the original layout.
			if (side == WarningSignPosition.BOTTOM_LEFT) {
				arrowScale.x = -1;
				arrowPosition.x = counterPositionX;
				counterPosition.x = arrowPositionX;
			} else {
				arrowScale.x = 1;
				arrowPosition.x = arrowPositionX;
				counterPosition.x = counterPositionX;
			}

			animator.transform.localPosition = counterPosition;
			arrows.transform.localPosition = arrowPosition;
			arrows.transform.localScale = arrowScale;

			arrows.SetActive (true);
		}
	}

	public void DeactivateAnim () {
		animator.SetTrigger (deactivate);
		// The arrows are hidden only if the last activation turned them on.
		if (enableArrows && arrows != null) {
			arrows.SetActive (false);
		}
	}

	public void UpdateTimer (float time) {
		// Shows one decimal place; for example, 1.84 is shown as "1.8".
		counterText.text = time.ToString ("F1");
	}

	/// <summary>
	/// Resuming always sets speed to 1 rather than restoring an earlier speed.
	/// </summary>
	public void Pause (bool pause) {
		if (animator != null) {
			if (pause) {
				animator.speed = 0.0f;
			} else {
				animator.speed = 1.0f;
			}
		}
	}
}
