/*
 * Reports achievements through Unity's Social API. Award maps a PlatformAchievementId to a
 * platform id string and reports it at 100 percent progress, and Show opens the active platform's
 * achievements UI.
 */
using UnityEngine;

using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

public class PlatformAchievements : MonoBehaviour
{
    public PlatformAchievements() { }

    private Dictionary<PlatformAchievementId, string> AndroidMap = new Dictionary<PlatformAchievementId, string>()
    {
        { PlatformAchievementId.obrotra_achievement_1, "YOUR_ACHIEVEMENT_ID_1" },
        { PlatformAchievementId.obrotra_achievement_2, "YOUR_ACHIEVEMENT_ID_2" },
        { PlatformAchievementId.obrotra_achievement_3, "YOUR_ACHIEVEMENT_ID_3" },
        { PlatformAchievementId.obrotra_achievement_4, "YOUR_ACHIEVEMENT_ID_4" },
        { PlatformAchievementId.obrotra_achievement_5, "YOUR_ACHIEVEMENT_ID_5" }
    };

    public void Show()
    {
        Social.Active.ShowAchievementsUI();
    }

    /// <summary>
    /// Progress is always reported as 100, so each call unlocks the achievement outright. The
    /// result callback ignores the outcome.
    /// </summary>
    public void Award(PlatformAchievementId id)
    {
        var gid = mapid(id);

        var achievement = Social.CreateAchievement();
        achievement.id = gid;
        achievement.percentCompleted = 100.0f;
        achievement.ReportProgress((bool result) =>
        {
        });
    }

    /// <summary>
    /// An id that is not a key in AndroidMap yields an empty string, and that string is then used
    /// as the reported achievement id.
    /// </summary>
    private string mapid(PlatformAchievementId id)
    {
        if (!AndroidMap.ContainsKey(id))
        {
            return System.String.Empty;
        }

        return AndroidMap[id];
    }
}
