/*
 * Init records the card's anchored start position. BringCard snaps back there and tweens the card
 * to (642, 0) in 0.1 s, and OnDisable restores the start, so Init must run first.
 */
using UnityEngine;

public class UIWeaponBigCardAnimation : MonoBehaviour
{
	RectTransform rectTransform;
	Vector3 initialPosition;

	void OnDisable()
	{
		rectTransform.anchoredPosition = initialPosition;
	}

	public void Init()
	{
		rectTransform = this.transform as RectTransform;
		initialPosition = rectTransform.anchoredPosition;
	}

	public void BringCard()
	{
		rectTransform.anchoredPosition = initialPosition;
		LeanTween.move(rectTransform, new Vector3(642f, 0f), 0.1f);
	}

}
