/*
 * Slides a panel vertically over one second between its scene position (shown) and 200 units
 * higher (hidden); it starts hidden.
 */
using UnityEngine;

public class WeaponPointsDisplayPanelController : MonoBehaviour
{

	Vector3 StartPos;
	Vector3 EndPos;

	void Start()
	{

		StartPos = transform.localPosition;
		EndPos = StartPos;
		EndPos.y += 200;
		transform.localPosition = EndPos;

	}

	public void Show()
	{
        LeanTween.moveLocalY( gameObject, StartPos.y, 1 ).setEase( LeanTweenType.easeOutQuad );
	}

	public void Hide()
	{
		LeanTween.moveLocalY( gameObject, EndPos.y, 1 ).setEase( LeanTweenType.easeOutQuad );
	}
}
