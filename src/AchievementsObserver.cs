/*
 * Unity component that owns one static AchievementsHandler and exposes static entry points that
 * report achievement progress to it. Awake creates the handler and Start initialises its map, so
 * the static methods only work after this component has started.
 */
using UnityEngine;

public class AchiementsObserver : MonoBehaviour, EventListener
{
    const bool debugOn = true;

    public enum OBROTRAAchievements
    {
        none = 0,
        
        complete_tutorial,
        complete_round1,
        complete_round2,
        complete_round3,

        open_weapon_pack,
    }

    static AchievementsHandler handler;

    void Awake()
    {
        handler = new AchievementsHandler();

    }

    // Use this for initialization
    void Start()
    {
        Debug("AchievementsObserver : Started");

        // Init builds the achievement map; progress reported before this point finds no map.
        handler.Init();

    }

    public static void Debug(object msg)
    {
    }

    #region Achivements
    
    public static void TutorialComplete()
    {
        Debug("AchievementsObserver : tutorial complete");

        handler.ProgressAchievement(OBROTRAAchievements.complete_tutorial, 1);
    }

    public static void OpenedPack()
    {
        Debug("AchievementsObserver : open pack complete");

        handler.ProgressAchievement(OBROTRAAchievements.open_weapon_pack, 1);
    }

    #endregion

    void OnTutorialComplete(BaseEvent be)
    {
        Debug("AchievementsObserver : tutorial complete");

        // Raises an event carrying a single step instead of calling the handler directly.
        Eve.TriggerEvent(new E_OnAchievementCheck(OBROTRAAchievements.complete_tutorial, 1));
    }
}
