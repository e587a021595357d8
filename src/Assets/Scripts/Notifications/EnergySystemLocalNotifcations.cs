/*
 * Schedules local notifications when the app goes to the background and cancels them when it
 * returns. At the end of the first frame it cancels every notification id and only then enables
 * handling. Going to the background builds a fresh list of scheduled notifications: energy, up to
 * three remotely configured messages and a daily bonus reminder. Returning cancels only the ones
 * in that list, and nothing runs until the first tutorial part has been shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Helpers;
using UnityEngine.SceneManagement;

public class EnergySystemLocalNotifcations : MonoBehaviour
{
	/// <summary>
	/// Local hour of the day at which the daily bonus reminder fires.
	/// </summary>
	private const int DAILY_BONUS_LOCAL_TIME_TRIGGER = 19;

	private EnergySystemManager energySystemManager;
	private List<NotificationData> notificationsSet;
	private NotificationData energyNotification = new NotificationData (NotificationsID.ENERGY, "OBROTRA Unleashed", "Your fried chicken bucket is full! Tap to play.", 0);
	private bool hasStarted = false;

	private void Awake()
	{
		energySystemManager = EnergySystemManager.Instance;
	}

	void Start()
	{
		StartCoroutine (CallPostStart());
	}

	IEnumerator CallPostStart()
	{
		// Cancelling happens after the first frame ends, and hasStarted blocks pause handling
		// until then.
		yield return new WaitForEndOfFrame ();
		KillAllNotifications ();
		hasStarted = true;
	}

	void OnApplicationQuit()
	{
		OneSignalHandler.RegistarEndGameTags ();
		// Quitting is handled like going to the background, so reminders are scheduled.
		OnApplicationPause (true);
	}

	void OnApplicationPause(bool pauseState)
	{
		if (!hasStarted || GameManager.Instance == null ||
			GameManager.Instance.tutorialLoader == null ||
			GameManager.Instance.tutorialLoader != null && !GameManager.Instance.tutorialLoader.TutorialData.hasShowedPart1Tutorial) {
			return;
		}

		if (pauseState) {
			OnApplicationFocusOut ();
		} else {
			OnApplicationFocusIn ();
		}
	}

	void OnApplicationFocusOut ()
	{
		// A new list is made each time, so returning from this pause cancels only what this pause
		// scheduled.
		notificationsSet = new List<NotificationData> ();

		SetEnergyNotification ();

		SetCustomNotification1 ();
		SetCustomNotification2 ();
		SetCustomNotification3 ();

		SetDailyBonusNotification ();
	}

	void OnApplicationFocusIn ()
	{
		ClearSetNoitifications ();
	}

	private void KillAllNotifications ()
	{
		foreach (NotificationsID notificationID in Enum.GetValues (typeof(NotificationsID))) {
			LocalNotification.CancelNotification (notificationID);
		}
	}

	private void ClearSetNoitifications ()
	{
		if (notificationsSet == null) {
			return;
		}

		foreach (NotificationData data in notificationsSet) {
			LocalNotification.CancelNotification (data.id);
		}
	}

	private void SetAndSend (NotificationData data)
	{
		notificationsSet.Add (data);
		LocalNotification.SendNotification (data);
	}

	private void SetCustomNotification1 ()
	{
		if (!GameManager.Instance.amazonManager.configHandler.Configuration.notification1_enabled) {
			return;
		}

		// The trigger days come from remote configuration and are converted to a delay in seconds.
		long seconds = GetSecondsInDays (GameManager.Instance.amazonManager.configHandler.Configuration.notification1_trigger_days);
		NotificationData data = new NotificationData (NotificationsID.CUSTOM1, "OBROTRA Unleashed", GameManager.Instance.amazonManager.configHandler.Configuration.notification1_message, seconds);
		SetAndSend (data);
	}

	private void SetCustomNotification2 ()
	{
		if (!GameManager.Instance.amazonManager.configHandler.Configuration.notification2_enabled) {
			return;
		}

		long seconds = GetSecondsInDays (GameManager.Instance.amazonManager.configHandler.Configuration.notification2_trigger_days);
		NotificationData data = new NotificationData (NotificationsID.CUSTOM2, "OBROTRA Unleashed", GameManager.Instance.amazonManager.configHandler.Configuration.notification2_message, seconds);
		SetAndSend (data);
	}

	private void SetCustomNotification3 ()
	{
		if (!GameManager.Instance.amazonManager.configHandler.Configuration.notification3_enabled) {
			return;
		}

		long seconds = GetSecondsInDays (GameManager.Instance.amazonManager.configHandler.Configuration.notification3_trigger_days);
		NotificationData data = new NotificationData (NotificationsID.CUSTOM3, "OBROTRA Unleashed", GameManager.Instance.amazonManager.configHandler.Configuration.notification3_message, seconds);
		SetAndSend (data);
	}

	private void SetDailyBonusNotification ()
	{
		string clickMessage = "Your Daily Bonus is ready to collect!";

		NotificationData data = new NotificationData (NotificationsID.DAILY_BONUS, "OBROTRA Unleashed", clickMessage, secondsUntilDailyBonus ());
		SetAndSend (data);
	}

	private long secondsUntilDailyBonus ()
	{
		DateTime now = UnbiasedTime.Instance.Now ();
		int total = 24 * 60; // total minutes in a day
		int nowInTotalMinutes = now.Hour * 60 + now.Minute;

		// Example: at 14:30 the gap to midnight is 570 minutes, and adding 19 h gives 19:00 the
		// next day, 28.5 h ahead (102600 s). The target is always on the next day, so at 10:00 the
		// delay is 33 h.
		int diff = total - nowInTotalMinutes;
		DateTime nextMidnight = now.AddMinutes (diff);

		return (long)nextMidnight.AddHours (DAILY_BONUS_LOCAL_TIME_TRIGGER).Subtract (now).TotalSeconds;
	}

	private long GetSecondsInDays (int days)
	{
		return GetSecondsInHours (days * 24);
	}

	private long GetSecondsInHours (int hours)
	{
		// Multiplying by 60L makes the product long before it can overflow an int; days * 24 is
		// still int arithmetic.
		return hours * 60L * 60L;
	}

	private void SetEnergyNotification ()
	{
		if (energySystemManager == null) {
			return;
		}

		// Together these checks pass only when the count is exactly zero.
		if (energySystemManager.IsFull () || !energySystemManager.IsEmpty ()) {
			return;
		}

		// The delay is ten times the configured recharge interval, in seconds.
		energyNotification.delay = (long)(10 * GameManager.Instance.amazonManager.configHandler.Configuration.energy_system_recharge_seconds);
		SetAndSend (energyNotification);
	}
}
