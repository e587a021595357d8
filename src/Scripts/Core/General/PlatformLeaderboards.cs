/*
 * Wraps Unity's Social API for leaderboards. PostScore maps a PlatformLeaderboardsId to a platform
 * id string and reports the score with a callback that ignores the result. Show opens the active
 * platform's leaderboard UI.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

public class PlatformLeaderboards : MonoBehaviour
{
    private static Dictionary<PlatformLeaderboardsId, string> AndroidMap = new Dictionary<PlatformLeaderboardsId, string>()
    {
        { PlatformLeaderboardsId.obrotra_leaderboard_1, "YOUR_LEADERBOARD_ID_1" }
    };

    public void Show(PlatformLeaderboardsId id)
    {
        Social.Active.ShowLeaderboardUI();
    }

    public void PostScore(int score, PlatformLeaderboardsId id)
    {
        Social.Active.ReportScore(score, mapid(id), e => { });
    }

    private string mapid(PlatformLeaderboardsId id)
    {
        // An id that is not a key in the map yields an empty string, which is then passed as the
        // leaderboard id.
        if (!AndroidMap.ContainsKey(id))
        {
            return System.String.Empty;
        }

        return AndroidMap[id];
    }

}
