/*
 * Shows a badge with the summed count of the notification ids it watches. It registers with the
 * main menu's notification manager in Start and unregisters in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINotificationIndicator : MonoBehaviour
{
	public Text notificationNumber;
	public NotificationManager.NotificationsID[] ids;
	private Dictionary<NotificationManager.NotificationsID, int> idsAndCounts = new Dictionary<NotificationManager.NotificationsID, int>();

	void Awake()
	{
		foreach (var id in ids)
		{
			// Every watched id starts at zero; a repeated id in ids makes Add throw.
			idsAndCounts.Add(id, 0);
		}
	}

	void Start()
	{
		MonoSingleton<MainMenuManager>.Instance.NotificationManager.RegisterIndicator(this);
	}

	void OnDestroy()
	{
		MonoSingleton<MainMenuManager>.Instance.NotificationManager.UnRegisterIndicator(this);
	}

	public void Reset(NotificationManager.NotificationsID ID)
	{
		idsAndCounts[ID] = 0;
		CalculateCount();
	}

	public void UpdateNotifications(NotificationManager.NotificationsID ID, int value)
	{
		// The id must be one of ids, otherwise the indexer throws.
		idsAndCounts[ID] += value;
		CalculateCount();
	}

	private void CalculateCount()
	{
		int totalCount = 0;
		foreach (var item in idsAndCounts)
		{
			totalCount += item.Value;
		}

		Render(totalCount);
	}

	private void Render(int count)
	{
		if (count > 0)
		{
			gameObject.SetActive(true);

		}
		else
		{
			// A negative total, such as 2 + -3 = -1, shows as 0 and hides the badge.
			if (count < 0)
			{
				count = 0;
			}
			gameObject.SetActive(false);
		}

		notificationNumber.text = count.ToString();
	}

}
