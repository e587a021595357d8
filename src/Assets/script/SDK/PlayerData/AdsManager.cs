using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Heyzap;

// Shows the ads of the game's zones (AdsConfig) through ADManager and keeps the views left today of the capped zones
// in the game data. An ad answers after ShowAD has returned: Failure is set before ShowAD, Success (the reward of a
// rewarded zone) and DoAfter (the ad closed) after it. A failed ad runs Failure, or DoAfter when no Failure was set.
public class AdsManager
{
    private const string CAP_DAY_KEY = "day";

    private GameManager gameManager;
    private AdsConfig.zones currentZone;
    private Action nextFailure;
    private Action onFailure;
    private Action onSuccess;
    private Action onClosed;

    public AdsManager(GameManager gameManager)
    {
        this.gameManager = gameManager;
        ADManager.init(false, true);

        foreach (AdsConfig.zones zone in Enum.GetValues(typeof(AdsConfig.zones)))
        {
            if (AdsConfig.IsRewarded(zone))
                HZIncentivizedAd.Fetch(AdsConfig.GetTag(zone));
        }
    }

    public bool IsZoneAvailable(AdsConfig.zones zone)
    {
        if (ViewsLeft(zone, 0) == 0)
            return false;

        string tag = AdsConfig.GetTag(zone);
        return AdsConfig.IsRewarded(zone) ? HZIncentivizedAd.IsAvailable(tag) : HZInterstitialAd.IsAvailable(tag);
    }

    public AdsManager Failure(Action onFailure)
    {
        nextFailure = onFailure;
        return this;
    }

    public AdsManager ShowAD(AdsConfig.zones zone)
    {
        ADManager.ClearAdzoneCallbacks();
        currentZone = zone;
        onFailure = nextFailure;
        nextFailure = null;
        onSuccess = null;
        onClosed = null;

        if (ViewsLeft(zone, 0) == 0)
        {
            gameManager.StartCoroutine(FailNextFrame());
            return this;
        }

        ADManager.onAdvertShowFailed += AdFailed;
        ADManager.onAdvertClosed += AdClosed;

        string tag = AdsConfig.GetTag(zone);
        if (AdsConfig.IsRewarded(zone))
        {
            ADManager.onIncentivizedComplete += AdRewarded;
            ADManager.onIncentivizedIncomplete += AdFailed;
            HZIncentivizedAd.Show(tag);
        }
        else
        {
            HZInterstitialAd.Show(tag);
        }
        return this;
    }

    public AdsManager Success(Action onSuccess)
    {
        this.onSuccess = onSuccess;
        return this;
    }

    public AdsManager DoAfter(Action onClosed)
    {
        this.onClosed = onClosed;
        return this;
    }

    #region Ad results
    IEnumerator FailNextFrame()
    {
        yield return null;
        AdFailed();
    }

    void AdFailed()
    {
        Action action = onFailure != null ? onFailure : onClosed;
        Finish();
        if (action != null)
            action();
    }

    void AdRewarded()
    {
        ViewsLeft(currentZone, 1);
        Action action = onSuccess;
        onSuccess = null;
        onFailure = null;
        if (action != null)
            action();
    }

    void AdClosed()
    {
        if (!AdsConfig.IsRewarded(currentZone))
            ViewsLeft(currentZone, 1);

        Action action = onClosed;
        Finish();
        if (action != null)
            action();
    }

    void Finish()
    {
        ADManager.ClearAdzoneCallbacks();
        onFailure = null;
        onSuccess = null;
        onClosed = null;

        if (AdsConfig.IsRewarded(currentZone))
            HZIncentivizedAd.Fetch(AdsConfig.GetTag(currentZone));
    }
    #endregion

    #region Caps
    /// <summary>
    /// Takes the used views off the zone's views left today and returns what is left (AdsConfig.NO_CAP for a zone
    /// without a cap). The game data keeps them with the day they are for; a new day fills them up again.
    /// </summary>
    int ViewsLeft(AdsConfig.zones zone, int used)
    {
        int dailyCap = AdsConfig.GetDailyCap(zone, gameManager.amazonManager.configHandler.Configuration);
        if (dailyCap == AdsConfig.NO_CAP)
            return AdsConfig.NO_CAP;

        List<SerializableKeyValue> caps = new List<SerializableKeyValue>();
        if (gameManager.gameLoader.GetAdCapList() != null)
            caps.AddRange(gameManager.gameLoader.GetAdCapList());

        bool changed = used > 0;
        DateTime now = DateTime.UtcNow;
        int today = now.Year * 1000 + now.DayOfYear;
        if (!caps.Exists(item => item.Key == CAP_DAY_KEY && item.Value == today))
        {
            caps.Clear();
            caps.Add(new SerializableKeyValue { Key = CAP_DAY_KEY, Value = today });
            changed = true;
        }

        string tag = AdsConfig.GetTag(zone);
        SerializableKeyValue cap = caps.Find(item => item.Key == tag);
        if (cap == null)
        {
            cap = new SerializableKeyValue { Key = tag, Value = dailyCap };
            caps.Add(cap);
            changed = true;
        }

        cap.Value = Mathf.Max(0, cap.Value - used);
        if (changed)
            gameManager.gameLoader.SaveAdCapList(caps.ToArray());
        return cap.Value;
    }
    #endregion
}
