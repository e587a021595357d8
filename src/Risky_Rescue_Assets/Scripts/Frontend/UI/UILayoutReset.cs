/*
 * Records a RectTransform's edge offsets when it wakes and puts them back whenever the object is
 * disabled. Any resizing or stretching done while it was shown is undone before the next time it
 * appears.
 */
using UnityEngine;

public class UILayoutReset : MonoBehaviour {

	RectTransform rectTransform;

	/// <summary>
	/// The stored Vector2 offset is widened to a Vector3, so z is always 0.
	/// </summary>
	public Vector3 OffsetMin {
		get {
			return rectTransform.offsetMin;
		}
	}

	public Vector3 OffsetMax {
		get {
			return rectTransform.offsetMax;
		}
	}

	Vector3 initialoffsetMin;
	Vector3 initialoffsetMax;

	void Awake () {
		rectTransform = GetComponent<RectTransform> ();
		initialoffsetMax = rectTransform.offsetMax;
		initialoffsetMin = rectTransform.offsetMin;
	}

	void OnDisable () {
		rectTransform.offsetMax = initialoffsetMax;
		rectTransform.offsetMin = initialoffsetMin;
	}
}
