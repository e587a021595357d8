/*
 * Drives the story-level UI from round state events. Init first lets the base class set up the
 * gameplay panel, then prepares the round start banner and subscribes RoundCompleted to
 * E_RoundState. StartGame reads LevelInfo to optionally hide controls and set the banner text. It
 * then either broadcasts GAME_STARTED, which comes back into RoundCompleted, or hands the start to
 * SkipIntroManager. RoundCompleted reacts to intro, start, loss and completion with panels,
 * controls, analytics, online saves and level progress. It saves game data after every round state
 * event it receives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UILevelManager : UIManager, EventListener
{

    public UIRoundStart roundStart;

    /// <summary>
    /// The retry popup is offered at most once for the life of this manager. Later losses go
    /// straight to the Game Over panel.
    /// </summary>
    bool isRetryShowed = false;

    private void OnDestroy()
    {
        // Removes the subscription made in Init so the event system stops calling into a destroyed
        // object.
        Eve.CancelListener(this, "UILevelController");
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        roundStart.Init();
        // Subscribing after base.Init means gameplayPanel exists before any round state reaches
        // RoundCompleted.
        Eve.Listen<E_RoundState>(RoundCompleted, this);
    }

    public override void StartGame()
    {
        // With no LevelInfo, no round start event is raised here and only the charge-attack
        // counter below is reset.
        if(gameplayManager.LevelInfo != null)
        { 
            if (gameplayManager.LevelInfo.hideControlsAtStart)
            {
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
            }

            //Get Level
            roundStart.SetLevelDetails(gameplayManager.LevelInfo.LevelName, gameplayManager.LevelInfo.roundName);

            if (!gameplayManager.LevelInfo.hasIntro)
            {
                roundStart.PlayRoundStart();
                // Because this object listens to E_RoundState, this broadcast also runs the
                // GAME_STARTED case of RoundCompleted.
                Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
            }
            else
            {
                SkipIntroManager skipIntro = new SkipIntroManager(gameplayManager.PlayerManager.Player);
                skipIntro.HandleSkipIntro(LoadingManager.ActiveScene, LoadingManager.PreviousScene);
            }
            
        }
        // Resets the static counter read on completion, where exactly 3 triggers the check for
        // mission "B41".
        SewerMutantTentacleGrab.ChargeAttacks = 0;
    }

    void RoundCompleted(BaseEvent bEvent)
    {
        E_RoundState roundStateEvent = bEvent as E_RoundState;

        switch (roundStateEvent.State)
        {
            case RoundState.INTRO_STARTED:
                gameplayPanel.Activate(false);
                break;

            case RoundState.GAME_STARTED:

                // The next scene is the active build index plus one. For example, active index 4
                // stores 5, and this is recorded as soon as the game starts.
                int nextLevelIndex = LoadingManager.ActiveSceneIndex + 1;
                LoadingManager.NextSceneToLoadIndex = nextLevelIndex;

                roundStart.PlayRoundStart();
                gameplayPanel.Activate(true);
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));

                // The equipped weapon ids are copied into a list and broadcast so gameplay can set
                // up those weapons.
                List<string> weaponIds = gameplayManager.GameManager.gameLoader.GameData.equipedWeapons.ToList();
                Eve.TriggerEvent(new E_GameplayInitWeapons(weaponIds));
            break;
            case RoundState.GAME_LOST:


                //Log Illumi metrics 
                AnalyticsHelper.LogGameplayMetrics(gameplayManager.PlayerManager.Player);

                // The retry popup needs both conditions: it has not been shown yet and the
                // continue rewarded ad zone is available. Otherwise the Game Over panel loads.
                if (!isRetryShowed && PrefabMonoSingleton<GameManager>.Instance.adsManager.IsZoneAvailable(AdsConfig.zones.CONTINUE_REWARDED))
                {

                    MonoSingleton<PopUpManager>.Instance.LoadPopUp("Retry Popup", string.Empty, string.Empty, null, null);
                    isRetryShowed = true;
                    
                }
                else
                {
                    MonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel");
                }

                 AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.GAME_OVER_STORY_GP);


                // The online save is skipped when there is no user handler. The local save at the
                // end of the method still runs.
                if(gameplayManager.GameManager.amazonManager.userHandler != null)
                {
                    gameplayManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
                }

                // Tags the player with the current illumi balance after the loss.
                OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.SC_COUNT, gameplayManager.GameManager.gameLoader.GameData.currentIllumi.ToString());

                break;

            case RoundState.GAME_COMPLETED:
                gameplayManager.GameManager.views.panelManager.LoadPanel("Level Completed Panel");

                //Get Score for round
                int score = gameplayPanel.score.GetScore();

                // The round tag is registered only while LevelInfo.completed is still false, which
                // is checked before the level loader records the completion.
                if(!gameplayManager.LevelInfo.completed)
                {
                    //Log Tags
                    OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.ROUND,AnalyticsHelper.GetRoundNumber(gameplayManager.LevelInfo.sceneName).ToString());
                }

                gameplayManager.GameManager.levelLoader.RoundCompleted(gameplayManager.LevelInfo.sceneName, score);

                AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.COMPLETE_STORY_GP);


                EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.STORY_ROUND_COMPLETE, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
                EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.STORY_ROUND_COMPLETE_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object>
                { { "currency", PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.round_complete_illumi_reward.ToString() } });

                //Log Illumi metrics 
                AnalyticsHelper.LogGameplayMetrics(gameplayManager.PlayerManager.Player);

                //Show Rate Us
                gameplayManager.ViewManager.ShowRateUsPopUp();

                //Complete Missions
                if(SewerMutantTentacleGrab.ChargeAttacks == 3)
                {
                    gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("B41");
                }

                if (gameplayManager.LevelInfo.isBossRound)
                {
                    // Only these three boss scene names send a tracking event and award an
                    // achievement. Any other boss scene gets nothing extra.
                    switch (gameplayManager.LevelInfo.sceneName)
                    {
                        case "Lab_Round_10":
                            AppsFlyerLayer.CustomEvent("gamecomplete_round10", null);
                            PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_2);
                            break;
                        case "Sewers_Round_10":
                            AppsFlyerLayer.CustomEvent("gamecomplete_round20", null);
                            PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_3);
                            break;
                        case "GamesCon_Round_10":
                            AppsFlyerLayer.CustomEvent("gamecomplete_round30", null);
                            PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_4);
                            break;
                    }
                }

                //Save data online
                if (gameplayManager.GameManager.amazonManager.userHandler != null)
                {
                    gameplayManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
                }

                // Controls are turned off once the round is complete.
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));


                OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.SC_COUNT,gameplayManager.GameManager.gameLoader.GameData.currentIllumi.ToString());

                break;
            default: break;
        }

        // Runs for every E_RoundState, including states with no case above.
        gameplayManager.GameManager.gameLoader.GameDataSave();
    }
}
