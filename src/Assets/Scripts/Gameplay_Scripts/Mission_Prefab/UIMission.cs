/*
 * One mission card. UIMissions instantiates it, calls Init with the GameManager, then calls
 * SetMissionDetails with the slot index, the Mission and itself as controller. UpdateUI sets the
 * claim and watch-video buttons from completion and ad availability, and fills the reward,
 * progress and description text. ClaimIllumi credits the reward, logs it, marks the mission
 * claimed and asks the controller to replace the mission in this slot. WatchVideo shows a rewarded
 * ad whose success calls RewardPlayer. RewardPlayer rechecks or replaces the mission, records the
 * watched video and lets the controller check the ad cap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIMission : MonoBehaviour
{
    public TextMeshProUGUI rewardIllumis;
    public TextMeshProUGUI remaining;
    public Text description;

    [Header("Ad buttons")]
    public GameObject watchVideo;
    public GameObject claimVideo;

    [Header("Analytics")]
    public AdCategories.IS analyticsCategory;

    public UIMissionAnimation missionAnimation;
    public RectTransform rectTrans;

    /// <summary>
    /// Slot of this card, used as the index into the controller's cards and the loader's
    /// ActiveMissions.
    /// </summary>
    int myIndex;
    UIMissions controller;
    Mission mission;
    GameManager gameManager;

    public Mission Mission { get { return mission; } }

    private void OnEnable()
    {
        // On Instantiate this runs before Init and before any mission is set, so it only hides
        // both buttons and never touches gameManager.
        UpdateUI();
    }

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
        // Overwrites the assigned value with this object's RectTransform so UIMissions can
        // position the card right after Init.
        rectTrans = GetComponent<RectTransform>();
    }

    public void SetMissionDetails(int index, Mission Mission, UIMissions Controller)
    {
        myIndex = index;
        mission = Mission;
        controller = Controller;
        UpdateUI();
    }

    public void SetNewMission(Mission Mission)
    {
        // Swaps the data only. The caller redraws, as ChangeMission does.
        mission = Mission;
    }

    public void ClaimIllumi()
    {        
        if (mission == null)
        {
            return;
        }

        // Raises the collected event first, then adds the reward to the stored soft currency.
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(mission.reward));

        // Add soft currency
        gameManager.gameLoader.IllumiTopUp(mission.reward);

        // Analytics
        EventBuilder.Build(AnalyticsHelper.GetMissionType(), AdActions.IS.MISSION_COMPLETE, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object>{ { "currency", mission.reward.ToString() }, {"mission-ref", mission.reference} });

        gameManager.missionsLoader.MissionClaimed(mission);

        if (claimVideo != null)
        {
            claimVideo.SetActive(false);
        }

        if (watchVideo != null)
        {
            watchVideo.SetActive(false);
        }
                

        // Replaces the claimed mission in this slot and redraws the card.
        ChangeMission();
    }

    public void WatchVideo()
    {
        // Analytics
        EventBuilder.Build(AnalyticsHelper.GetMissionType(), AdActions.IS.MISSION_SKIP, new Dictionary<string, object>{ {"mission-ref", mission.reference} });

        gameManager.adsManager.ShowAD(AdsConfig.zones.SKIP_MISSION_REWARDED).Success(RewardPlayer);
    }

    void ChangeMission()
    {
        // The controller leaves the mission as it is when the index is out of range or no new
        // mission comes back. UpdateUI then redraws the old one.
        controller.ChangeMission(myIndex);
        UpdateUI();
    }

    public void UpdateUI(bool capReached = false)
    {
        claimVideo.SetActive(false);
        watchVideo.SetActive(false);

        if (mission != null)
        {
            Debug.Log(gameManager.adsManager.IsZoneAvailable(AdsConfig.zones.SKIP_MISSION_REWARDED) + " " + capReached);

            // The claim button always follows completion. The watch button shows only when the ad
            // zone is available, the cap is not reached and the mission is not completed.
            if (gameManager.adsManager.IsZoneAvailable(AdsConfig.zones.SKIP_MISSION_REWARDED) && capReached == false)
            {
                if (mission.completed)
                {
                    watchVideo.SetActive(false);
                    claimVideo.SetActive(true);
                }
                else
                {
                    watchVideo.SetActive(true);
                    claimVideo.SetActive(false);
                }
            }
            else
            {
                watchVideo.SetActive(false);
                if (mission.completed)
                {
                    claimVideo.SetActive(true);
                }
                else
                {
                    claimVideo.SetActive(false);
                }
            }

            rewardIllumis.text = mission.reward.ToString();
            // For example, progress 2 with target 5 shows "2 / 5".
            remaining.text = mission.progress.ToString() + " / "+mission.target;
            description.text = mission.description;
        }
    }

    void RewardPlayer()
    {
        // Mission "A1" is rechecked and redrawn in place. Every other mission is replaced.
        if (mission.reference == "A1")
        {
            gameManager.missionsLoader.CheckIfMissionIsCompleted("A1");
            UpdateUI();
        }
        else
        {
            ChangeMission();
        }
       
        gameManager.gameLoader.VideoWatched("skip_rewarded");

        if (gameManager.amazonManager.userHandler != null)
        {
            gameManager.amazonManager.userHandler.UpdateADRewardedVideos("skip_rewarded");
        }

        // After each rewarded video the controller may switch all cards to capped mode.
        controller.CheckForAdCapReach();
    }
}
