/*
 * Builds and manages three mission cards. Init stores the GameManager. Open creates three cards
 * from the prefab at y positions 300, 0 and -300, starts each card's animation with its slot, and
 * binds them to the first three active missions through SetMissions. Outside the Main Menu scene,
 * Open hides the ad buttons when disableButtons is set. ChangeMission replaces a slot's mission in
 * both the loader and its card. CheckForAdCapReach redraws every card in capped mode. Close and
 * SlideOutAnimations index three cards, so they expect Open to have built them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMissions : MonoBehaviour
{
    public UIMission missionPrefab;
    public Transform holder;
    public bool disableButtons = false; //Disable or enable buttons for ad opps

    List<UIMission> uiMissions;
    GameManager gameManager;

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public void Open()
    {
        // Each Open starts a fresh list. Cards from an earlier Open remain in the scene unless
        // Close ran first.
        uiMissions = new List<UIMission>();
        float anchoredPos = 300.0f;

        if (missionPrefab == null)
        {
            // Without a prefab, Open returns with an empty list and no cards.
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            UIMission uiMission = Instantiate(missionPrefab);
            uiMission.Init(gameManager);

            uiMission.rectTrans.SetParent(holder);
            uiMission.rectTrans.anchoredPosition = new Vector3(0.0f, anchoredPos, 0.0f);
            uiMission.rectTrans.localScale = Vector3.one;

            if (uiMission.missionAnimation != null)
            { 
                uiMission.missionAnimation.Init(i);
            }

            uiMissions.Add(uiMission);

            // Each card sits 300 units below the previous one: slots 0, 1 and 2 land at 300, 0 and
            // -300.
            anchoredPos -= 300.0f;
        }

        SetMissions();

        if (LoadingManager.ActiveScene != "Main Menu" && disableButtons)
        {
            for(int i=0;i < uiMissions.Count;i++)
            {
                uiMissions[i].watchVideo.SetActive(false);
                uiMissions[i].claimVideo.SetActive(false);
            }
        }
      
    }

    public void Close()
    {
        for (int i = 0; i < 3; i++)
        {
            if (uiMissions[i] != null)
            {
                Destroy(uiMissions[i].gameObject);
            }
        }

        uiMissions.Clear();
    }

    public void SlideOutAnimations()
    {
        for (int i = 0; i < 3; i++)
        {
            if (uiMissions[i] != null)
            {
                uiMissions[i].missionAnimation.AnimationOut();
            }
        }
    }

    public void ChangeMission(int index)
    {
        // Only indices inside ActiveMissions are accepted, and anything else leaves the slot
        // unchanged.
        if (index <0 || index >= gameManager.missionsLoader.ActiveMissions.Count)
        {
            return;
        }

        Mission currentMission = gameManager.missionsLoader.ActiveMissions[index];

        if (currentMission == null)
        {
            return;
        }

        Mission newMission;
        
        // A completed mission is passed to MissionCompleted, an unfinished one to NewMission.
        // Either call may return null, which keeps the current mission.
        if (currentMission.completed)
        {
            newMission = gameManager.missionsLoader.MissionCompleted(currentMission);
        }
        else
        {
            newMission = gameManager.missionsLoader.NewMission(currentMission);
        }

        if (newMission == null)
            return;

        uiMissions[index].SetNewMission(newMission);
        // The card and the loader's list are updated together so the slot index keeps pointing at
        // the same mission in both.
        gameManager.missionsLoader.ActiveMissions[index] = newMission;
    }

    public void SetMissions()
    {
        if (gameManager.missionsLoader.ActiveMissions == null || uiMissions== null)
        {
            return;
        }

        // When any missions are active, slots 0 to 2 are all bound, so at least three active
        // missions are expected.
        if (gameManager.missionsLoader.ActiveMissions.Count > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                uiMissions[i].SetMissionDetails(i, gameManager.missionsLoader.ActiveMissions[i], this);
            }
        }
    }

    public void CheckForAdCapReach()
    {
        // The cap is reached when missionAdCounter is at least the configured
        // skip_mission_rewarded. For example, with 3 configured, a counter of 3 switches every
        // card to capped mode. Nothing here switches back.
        if (gameManager.gameLoader.GameData.missionAdCounter >= gameManager.amazonManager.configHandler.Configuration.skip_mission_rewarded)
        {
            for (int i = 0; i < 3; i++)
            {
                uiMissions[i].UpdateUI(true);
            }
        }
    }
}
