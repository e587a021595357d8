/*
 * Caches the object's RectTransform in Awake and exposes it through UIRectTransform.
 */
using UnityEngine;

public class UIPageHandler : MonoBehaviour
{
	private RectTransform rectTransform;
	public RectTransform UIRectTransform { get { return rectTransform; } }
	void Awake()
	{
		rectTransform = transform as RectTransform;
	}
}
