/*
 * Subscribes on Start to GameLoader's static arena-score change event. Each time it fires, the
 * current arena score from GameManager's game data is posted to the first leaderboard.
 */
using UnityEngine;

public class ScoresObserver : MonoBehaviour
{
    private void Start()
    {
        GameLoader.ArenaScoreHasChnaged += HandleArenaScoreHasChnaged;
    }

    private void HandleArenaScoreHasChnaged()
    {
        PlatformsSystem.PostScore(PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.arenaScore, PlatformLeaderboardsId.obrotra_leaderboard_1);
    }
}
