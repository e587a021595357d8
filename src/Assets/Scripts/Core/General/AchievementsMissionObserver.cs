/*
 * Turns completed missions into platform achievement awards. OnMissionUpdated looks up the
 * mission's reference in a fixed map and, when the mission is completed, passes the mapped
 * achievement to PlatformsSystem.Award.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsMissionObserver : MonoBehaviour, EventListener
{
    private Dictionary<string, PlatformAchievementId> MissionToAchievementMap = new Dictionary<string, PlatformAchievementId>()
    {
        { "A1", PlatformAchievementId.obrotra_achievement_1 },
        { "A2", PlatformAchievementId.obrotra_achievement_2 },
        { "A3", PlatformAchievementId.obrotra_achievement_3 },
        { "A4", PlatformAchievementId.obrotra_achievement_4 },
        { "A5", PlatformAchievementId.obrotra_achievement_5 }
    };

    private void Start()
    {
        Init();
    }

    private void Init()
    {
    }

    /// <summary>
    /// Both checks must pass. A reference outside the map, such as A6, or a mission that is not yet
    /// completed, returns without awarding.
    /// </summary>
    private void OnMissionUpdated(Mission mission)
    {
        if (!MissionToAchievementMap.ContainsKey(mission.reference))
        {
            return;
        }

        if (!mission.completed)
        {
            return;
        }

        PlatformsSystem.Award(MissionToAchievementMap[mission.reference]);
    }
}
