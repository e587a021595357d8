/*
 * Main-menu tab that slides in and out: Init records its designed anchored position and then moves
 * it to zero, Open tweens it back to that position after a delay equal to speed, and Close slides
 * it to x = 4000 and deactivates it when the tween ends.
 */
using UnityEngine;

public class Tab:MonoBehaviour
{

	public MainMenuTabNavigation.TabID ID;
	protected MainMenuManager mainMenuManager;
    private RectTransform rectTransform;
	private Vector3 initialPosition;
	private float distance;
	public float speed = 0.2f;

	public virtual void Init(MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;
        rectTransform = transform as RectTransform;
        distance = 4000.0f;
        initialPosition = rectTransform.anchoredPosition;
		rectTransform.anchoredPosition = Vector3.zero;
		// Inactive child posters are included, so all of them get the manager.
		Poster[] posters = GetComponentsInChildren<Poster>(true);
		foreach (var poster in posters)
		{
			poster.Init(mainMenuManager);
		}
	}
		
	public virtual void Open()
	{
		gameObject.SetActive(true);
		AnalyticsHelper.LogUIScreen(transform.name);
        LeanTween.move(rectTransform, initialPosition, speed).setDelay(speed);
	}
		
	public virtual void Close()
	{
		// An inactive tab is left alone, so no tween or deactivation runs for it.
		if (gameObject.activeSelf)
		{
			LeanTween.move(rectTransform, new Vector3(distance, 0.0f, 0.0f), speed).setOnComplete(DeactivateGameObject);
		}
	}

	private void DeactivateGameObject()
	{
		gameObject.SetActive(false);
	}
}
