using System;
using System.Collections.Generic;
using UnityEngine;

public class SkipIntroManager 
{   
    private Dictionary<string, Action> skipIntroSetup;

    private PlayerBase player;


    public SkipIntroManager(PlayerBase player)
    {
        this.player = player;
    }

    public void HandleSkipIntro(string levelName,string lastLevelPlayed)
    {   
        if(string.Equals(levelName, lastLevelPlayed) == true)
        {
            if (skipIntroSetup == null)
            {
                MapLevelSkipSetup();
            }

            if (skipIntroSetup.ContainsKey(levelName))
            {
                skipIntroSetup[levelName]();
            }
            Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
            
        }
        else
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.INTRO_STARTED));
        }
    }

    public void MapLevelSkipSetup()
    {
        skipIntroSetup = new Dictionary<string, Action>();
        skipIntroSetup.Add("Lab_Round_1", Level1SkipSetup);
        skipIntroSetup.Add("Lab_Round_10", Level10SkipSetup);
        skipIntroSetup.Add("Sewers_Round_1", Level11SkipSetup);
        skipIntroSetup.Add("Sewers_Round_10", Level20SkipSetup);
        skipIntroSetup.Add("GamesCon_Round_1", Level21SkipSetup);
        skipIntroSetup.Add("Tower_Round_1", Level31SkipSetup);
        skipIntroSetup.Add("Tower_Round_6", Level36SkipSetup);
        skipIntroSetup.Add("Tower_Round_10", Level40SkipSetup);
    }
    private void Level1SkipSetup()
    {
        GameObject introTunnel = GameObject.Find("Lab_Round_Intro");
        GameObject brokenTank = GameObject.Find("BrokenTank-img");

        if (introTunnel)
        {
            introTunnel.SetActive(false);
        }

        if (brokenTank)
        {
            brokenTank.transform.GetChild(0).gameObject.SetActive(true);
        }
        player.PlaceOnscreen();
    }
    private void Level10SkipSetup()
    {
        Transform ppTran = GameObject.Find("Professor Probe").transform;
        ProffesorProbe pp = ppTran.GetComponent<ProffesorProbe>();
        ppTran.position = (Vector3)pp.GoToPoint.targetPosition;
        pp.HasSkippedIntro = true;
    }
    private void Level11SkipSetup()
    {
        GameObject introTunnel = GameObject.Find("OBROTRA_Intro_Sewers");
        if (introTunnel)
        {
            introTunnel.SetActive(false);
        }
    }

    private void Level20SkipSetup()
    {
        GameObject impactFloor = GameObject.Find("ActivationFloorAct");

        if (impactFloor != null)
        {
            impactFloor.SetActive(false);
        }
    }
    private void Level21SkipSetup()
    {
        GameObject animationDoor = GameObject.Find("GamesCon_CutScene_Door");

        if (animationDoor)
        {
            GamesConRound1 gamesConR1 = animationDoor.GetComponent<GamesConRound1>();
            if (gamesConR1 != null)
            {
                gamesConR1.ChangeToPlayer();
            }
            Animator animator = animationDoor.GetComponent<Animator>();
            if (animator != null)
            {
                animator.enabled = false;
            }
        }
    }
    private void Level31SkipSetup()
    {
        GameObject introTunnel = GameObject.Find("Round Intro");
        if(introTunnel != null)
        {
            TowerRound1 tr1 = introTunnel.GetComponent<TowerRound1>();
            tr1.SkipIntro();
        }
    }
    private void Level36SkipSetup()
    {
        GameObject introTunnel = GameObject.Find("Tower Round 6");
        if (introTunnel != null)
        {
            TowerRound6 tr1 = introTunnel.GetComponent<TowerRound6>();
            tr1.SkipIntro();
        }
    }
    private void Level40SkipSetup()
    {
        GameObject introTunnel = GameObject.Find("Round 10");
        if (introTunnel != null)
        {
            TowerRound10 tr1 = introTunnel.GetComponent<TowerRound10>();
            tr1.SkipIntro();
        }

    }
}
