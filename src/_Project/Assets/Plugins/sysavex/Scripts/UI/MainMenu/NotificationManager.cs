/*
 * Keeps the badge indicators in the main menu in step with game state. Indicators are gathered
 * from the scene at Init or added through RegisterIndicator, and each one lists the notification
 * IDs it shows. An update for one ID filters the shared list to matching indicators, resets them
 * for that ID, works out a count from game data and pushes that count to them; UpdateIndicators
 * runs all six updates at once. Until Init runs the list is empty, so updates reach no indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// NotificationManager class is responsible for updating notificaiton panels in MainMenu. 
/// </summary>

public class NotificationManager:MonoBehaviour
{
	public enum NotificationsID
	{
		CHALLENGE,
		FREE_ILLUMI,
		WATCH_VIDEO,
		MISSIONS,
		WEAPON_BOX,
		BEASTS_POINTS
	}

	/// <summary>
	/// Shared list that every update filters by ID; Init replaces it wholesale.
	/// </summary>
	private List<UINotificationIndicator> notificationIndicators = new List<UINotificationIndicator>();

	public void Init()
	{
		// Replaces the list with every active UINotificationIndicator in the scene, then refreshes
		// all six counts so they start correct.
		notificationIndicators = FindObjectsOfType<UINotificationIndicator>().ToList<UINotificationIndicator>();
		UpdateIndicators();
	}

	public void RegisterIndicator(UINotificationIndicator indicator)
	{
		// Duplicates are ignored; a newly added indicator triggers a full refresh so it shows
		// current counts at once.
		if (!notificationIndicators.Contains(indicator))
		{
			notificationIndicators.Add(indicator);
			UpdateIndicators();
		}
	}

	public void UnRegisterIndicator(UINotificationIndicator indicator)
	{
		// Removal does no refresh; the indicator simply stops receiving updates.
		if (notificationIndicators.Contains(indicator))
		{
			notificationIndicators.Remove(indicator);
		}
	}
	/// <summary>
	/// Update Notifications for the corresponding
	/// Notification if it is registered in the notificationIndicators list.
	/// </summary>
	/// <param name="ID">Identifier.</param>
	public void UpdateNotifications(NotificationsID ID)
	{
		// Every enum value has a case here, so any ID refreshes exactly one kind of badge.
		switch (ID)
		{
			case NotificationsID.CHALLENGE:
				UpdateChallengeNotifications();
				break;
			case NotificationsID.FREE_ILLUMI:
				UpdateFreeIllumiNotification();
				break;
			case NotificationsID.WATCH_VIDEO:
				UpdateWatchVideoNotifications();
				break;
			case NotificationsID.BEASTS_POINTS:
				UpdateWeaponsBeastPointsNotifications();
				break;
			case NotificationsID.MISSIONS:
				UpdateWeaponsMissionsNotifications();
				break;
			case NotificationsID.WEAPON_BOX:
				UpdateWeaponsBoxNotifications();
				break;
		}
	}

	private void UpdateIndicators()
	{
		// Runs all six updates; used by Init and RegisterIndicator.
		UpdateWeaponsMissionsNotifications();
		UpdateChallengeNotifications();
		UpdateWatchVideoNotifications();
		UpdateFreeIllumiNotification();
		UpdateWeaponsBoxNotifications();
		UpdateWeaponsBeastPointsNotifications();
	}

	private void UpdateWeaponsBoxNotifications()
	{
		int ImillaNow = GameManager.Instance.gameLoader.GameData.currentIllumi;
		var weaponBoxCost = GameManager.Instance.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost;

		var weaponBoxNotifications = GetNotificationsWithID(NotificationsID.WEAPON_BOX);
		ResetIndicators(NotificationsID.WEAPON_BOX,weaponBoxNotifications);

		// The count is how many weapon boxes the current balance buys, rounded down: a balance of
		// 250 with a cost of 100 gives 2.
		var CountToDisplay = Mathf.FloorToInt((float)(ImillaNow / weaponBoxCost));

		UpdateNotifications(weaponBoxNotifications, CountToDisplay, NotificationsID.WEAPON_BOX);
	}

	private void UpdateWeaponsMissionsNotifications()
	{
		// The count is the number of unclaimed missions reported by the missions loader.
		int unClaimedMissionsCount = GameManager.Instance.missionsLoader.GetUnclaimedMissionsCount();
		List<UINotificationIndicator> missionsNotifications = GetNotificationsWithID(NotificationsID.MISSIONS);
		ResetIndicators(NotificationsID.MISSIONS, missionsNotifications);
		UpdateNotifications(missionsNotifications, unClaimedMissionsCount, NotificationsID.MISSIONS);
	}

	private void UpdateWeaponsBeastPointsNotifications()
	{
		bool hasPoints = WeaponPointsSystem.HasPoints;
		var weaponBeastNotifications = GetNotificationsWithID(NotificationsID.BEASTS_POINTS);
		ResetIndicators(NotificationsID.BEASTS_POINTS, weaponBeastNotifications);
		// Only a yes/no state: matching indicators get a count of 1 when points exist, otherwise
		// they stay reset.
		if (hasPoints)
		{
			UpdateNotifications(weaponBeastNotifications, 1, NotificationsID.BEASTS_POINTS);
		}
	}

	private void UpdateChallengeNotifications()
	{
		int count = GameManager.Instance.challengesLoader.UncompletedChallenges();
		var challengeNotifications = GetNotificationsWithID(NotificationsID.CHALLENGE);
		ResetIndicators(NotificationsID.CHALLENGE, challengeNotifications);
		UpdateNotifications(challengeNotifications, count, NotificationsID.CHALLENGE);
	}

	private void UpdateWatchVideoNotifications()
	{
		DateTime date = GameManager.Instance.gameLoader.GameData.watch_video_wait_time;
		var watchVideoNotifications = GetNotificationsWithID(NotificationsID.WATCH_VIDEO);
		ResetIndicators(NotificationsID.WATCH_VIDEO, watchVideoNotifications);
		// The badge shows 1 once the current UTC time reaches the stored wait time; before that
		// the reset leaves it empty.
		if (DateTime.UtcNow >= date)
		{
			UpdateNotifications(watchVideoNotifications, 1, NotificationsID.WATCH_VIDEO);
		}
	}
		
	private void UpdateFreeIllumiNotification()
	{
		DateTime date = GameManager.Instance.gameLoader.GameData.freeIllumiDateTime;
		var freeIllumiNotifications = GetNotificationsWithID(NotificationsID.FREE_ILLUMI);
		ResetIndicators(NotificationsID.FREE_ILLUMI, freeIllumiNotifications);
		// Same rule as the video timer, using freeIllumiDateTime instead.
		if (DateTime.UtcNow >= date)
		{
			UpdateNotifications(freeIllumiNotifications, 1, NotificationsID.FREE_ILLUMI);
		}
	}

	private void UpdateNotifications(List<UINotificationIndicator> nots, int count, NotificationsID ID)
	{
		foreach (var indicator in nots)
		{
			// The null test also catches destroyed Unity objects, since UnityEngine.Object
			// overloads equality.
			if (indicator != null)
				indicator.UpdateNotifications(ID, count);
		}
	}
		
	private List<UINotificationIndicator> GetNotificationsWithID(NotificationsID ID)
	{
		var notificationWithID = new List<UINotificationIndicator>();
		foreach (var indicator in notificationIndicators)
		{
			// An indicator listing several IDs appears in the filtered list of each of them.
			if (indicator.ids.Contains(ID))
				notificationWithID.Add(indicator);
		}
		return notificationWithID;
	}

	private void ResetIndicators(NotificationsID ID, List<UINotificationIndicator> notificationIndicators)
	{
		// The parameter shadows the field of the same name, so only the filtered list is reset.
		// The update methods call this before setting a count, so a failed condition leaves no
		// stale badge.
		foreach (var indicator in notificationIndicators)
		{
			indicator.Reset(ID);
		}
	}
}
