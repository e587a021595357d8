/*
 * Maps each achievement enum value to its AchievementData and forwards progress to it, either
 * through a direct ProgressAchievement call or from an E_OnAchievementCheck event passed to
 * AchievementListener. The map stays null until Init runs, so Init must be called before either
 * path is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsHandler : EventListener
{
    Dictionary<AchiementsObserver.OBROTRAAchievements, AchievementData> AchievementMap;	


    public AchievementsHandler()
    { 
    }

    void Mapping()
	{
        AchievementMap.Add(AchiementsObserver.OBROTRAAchievements.complete_tutorial, new AchievementData(PlatformAchievementId.obrotra_achievement_1));
        AchievementMap.Add(AchiementsObserver.OBROTRAAchievements.complete_round1, new AchievementData(PlatformAchievementId.obrotra_achievement_2));
        AchievementMap.Add(AchiementsObserver.OBROTRAAchievements.complete_round2, new AchievementData(PlatformAchievementId.obrotra_achievement_3));
        AchievementMap.Add(AchiementsObserver.OBROTRAAchievements.complete_round3, new AchievementData(PlatformAchievementId.obrotra_achievement_4));
		AchievementMap.Add(AchiementsObserver.OBROTRAAchievements.open_weapon_pack, new AchievementData(PlatformAchievementId.obrotra_achievement_5));
		

		AchiementsObserver.Debug("AchievementsHandler : Mapping complete");
	}

    public void ProgressAchievement(AchiementsObserver.OBROTRAAchievements id, int progress = 1)
    {
        AchiementsObserver.Debug("AchievementHandler : Progress - id = " + id);

        // An id with no entry in the map, such as none, throws KeyNotFoundException.
        AchievementMap[id].Progress(progress);
    }

    void AchievementListener(BaseEvent be)
    {
        E_OnAchievementCheck data = be as E_OnAchievementCheck;

        AchiementsObserver.Debug("AchievementHandler : Listened - id = " + data.id );

        // Same lookup as ProgressAchievement, using the id and step count carried by the event.
        AchievementMap[data.id].Progress(data.stepsCount);
    }

    public void Init()
    {
		// A fresh dictionary is created before Mapping, because Add throws on a key that is
		// already present.
		AchievementMap = new Dictionary<AchiementsObserver.OBROTRAAchievements, AchievementData>();
        Mapping();
		AchiementsObserver.Debug("AchievementsHandler : Initialisation complete");
	}
}
