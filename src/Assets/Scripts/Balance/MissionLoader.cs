/*
 * Keeps the missions from the Resources asset Missions/MissionList, merged with progress saved in
 * the "data5" slot. It splits them into up to three active missions and a queue of the remaining
 * unclaimed ones. ValidateDatabase creates the lists and triggers the one-time load, which sets
 * the static flag before loading so the nested ValidateDatabase call does not start a second load.
 * Gameplay reports progress by mission reference, and completing a mission swaps the next queued
 * one into the freed active slot. Every change rewrites the whole progress file from _missions.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;




public class MissionLoader
{
    private List<Mission> _missions;
    private List<Mission> _activeMissions;
    private List<Mission> _uncompletedMissions;
    private MissionProgress _missionProgress;

    /// <summary>
    /// Static and shared by all instances, while the lists belong to each instance.
    /// </summary>
    private static bool _isDatabaseLoaded = false;

    /// <summary>
    /// Reports the flag without triggering a load.
    /// </summary>
    public bool Initialized
    {
        get
        {
            return _isDatabaseLoaded;
        }
    }
    public List<Mission> MissionList
    {
        get
        {
            ValidateDatabase();
            return _missions;
        }
    }

    public List<Mission> ActiveMissions
    {
        get
        {
            ValidateDatabase();
            return _activeMissions;
        }
    }

    public MissionProgress MissionProgress
    {
        get
        {
            ValidateDatabase();
            return _missionProgress;
        }
    }

    public Boolean HasUnclaimedMissions
    {
        get
        {
            ValidateDatabase();
            foreach (var mission in _activeMissions)
            {
                if (mission.completed)
                    return true;
            }
            return false;
        }
    }
    public void LoadDatabase()
    {
        if (!_isDatabaseLoaded)
        {
            // Set before LoadDataBaseForce runs, because that method calls ValidateDatabase, which
            // would call LoadDatabase again if the flag were still false.
            _isDatabaseLoaded = true;
            LoadDataBaseForce();
        }

    }

    public byte[] GetMissionFileAsByteArray()
    {
        ValidateDatabase();

        // Rereads saved progress so the bytes follow storage. When nothing is saved, the in-memory
        // _missionProgress is serialized instead; loading does not fill it.
        MissionProgress progress = MobileSaveLoadManager.LoadData<MissionProgress>("data5");

        if (progress != null)
        {
            _missionProgress = progress;

        }
        return EncryptedXmlSerializer.ObjectToByteArray(_missionProgress);
    }

    public void OverwriteMissionFile(List<AWSMission> missions)
    {
        ValidateDatabase();
        // Matches by reference ID and copies claimed, completed and progress. Missions absent from
        // the input keep their values, and the active and queued lists are not rebuilt.
        foreach (Mission mission in _missions)
        {
            foreach (var awsMission in missions)
            {
                if (string.Equals(mission.reference, awsMission.referenceID))
                {
                    mission.claimed = awsMission.claimed;
                    mission.completed = awsMission.completed;
                    mission.progress = awsMission.progress;
                }
            }
        }

        SaveMissionData();
    }

    /// <summary>
    /// Clearing before nulling also empties any list already handed out through MissionList or
    /// ActiveMissions, and the entries in _missionProgress; the reset flag makes the next access
    /// reload from the asset and storage.
    /// </summary>
    public void UnloadDatabase()
    {
        if (_missions != null)
            _missions.Clear();
        if (_activeMissions != null)
            _activeMissions.Clear();
        if (_uncompletedMissions != null)
            _uncompletedMissions.Clear();
        if (_missionProgress != null)
            _missionProgress.missions.Clear();

        _missions = null;
        _activeMissions = null;
        _uncompletedMissions = null;
        _missionProgress = null;
        _isDatabaseLoaded = false;
    }

    public Mission GetMission(Mission mis)
    {
        ValidateDatabase();

        Mission mission = _missions.Find(delegate(Mission item) { return (item.reference == mis.reference); });
        return mission;
    }

    public int GetUnclaimedMissionsCount()
    {
        ValidateDatabase();

        int unclaimedMissionCount = 0;
        for (int i = 0; i < _activeMissions.Count; i++)
        {
            if (_activeMissions[i].completed)
            {
                unclaimedMissionCount++;
            }
        }

        return unclaimedMissionCount;
    }


    public void CheckIfMissionIsCompleted(string reference)
    {
        // No progress is counted in the tutorial scene or until both tutorial flags are set, and
        // this check runs before the database is loaded.
        if (LoadingManager.ActiveScene == "Tutorial Part 1" || !PrefabMonoSingleton<GameManager>.Instance.tutorialLoader.TutorialData.hasShowedLabTutorial || !PrefabMonoSingleton<GameManager>.Instance.tutorialLoader.TutorialData.hasShowedutorialRoundTwo) 
            return;


        ValidateDatabase();
        foreach (Mission mission in _activeMissions)
        {
            if (string.Equals(mission.reference, reference))
            {
                if (mission.completed) // mission is completed but not claimed
                {
                    break;
                }

                // MissionIncrease reports whether this step completed the mission, and progress is
                // saved either way. The loop stops at a match that was already complete or has
                // just completed; otherwise later active missions with the same reference also
                // advance.
                bool missionCompleted = mission.MissionIncrease();

                SaveMissionProgress(mission);

                if (missionCompleted)
                {
                    MonoSingleton<PopUpManager>.Instance.LoadPopUp("Mission complete Popup", string.Empty, string.Empty, null, null);
                    break;
                }
              
            }
        }
    }

    public Mission NewMission(Mission mission)
    {
        ValidateDatabase();


        // Moves a known mission to the end of _missions; an unknown one is not added.
        if (_missions.Contains(mission))
        {
            _missions.Remove(mission);
            _missions.Add(mission);
        }

        // Rotates the queue head to the back and returns it, leaving the active list untouched;
        // with an empty queue it returns null.
        Mission lastMission = _uncompletedMissions.FirstOrDefault();

        if (lastMission != null && _uncompletedMissions.Contains(lastMission))
        {
            _uncompletedMissions.Remove(lastMission);
            _uncompletedMissions.Add(lastMission);

        }


        SaveMissionData();
        return lastMission;
    }

    public Mission MissionCompleted(Mission mission)
    {
        ValidateDatabase();
        int index = -1;
        // The finished mission's position is kept so its replacement takes the same slot: with
        // active A, B, C and queue D, E, completing B gives A, D, C and queue E. If the mission
        // was not active, the replacement is appended instead.
        if (_activeMissions.Contains(mission))
        {
            index = _activeMissions.IndexOf(mission);
            _activeMissions.Remove(mission);
        }

        Mission newMission = _uncompletedMissions.FirstOrDefault();
        if (newMission != null)
        {
            if (!_activeMissions.Contains(newMission))
            {
                if (index != -1)
                {
                    _activeMissions.Insert(index, newMission);
                }
                else
                {
                    _activeMissions.Add(newMission);
                }
            }
            if (_uncompletedMissions.Contains(newMission))
            {
                _uncompletedMissions.Remove(newMission);
            }
        }



        SaveMissionData();
        return newMission;
    }

    public void MissionClaimed(Mission mission)
    {
        ValidateDatabase();

        if (mission != null)
        {
            // Only the flag changes; the mission stays in the active list until MissionCompleted
            // removes it.
            mission.claimed = true;

            SaveMissionProgress(mission);
           
        }
     
    }

    #region Private Methods

    void SeperateMissions()
    {
        int count = 0;
        foreach (Mission mission in _missions)
        {
            // Both branches reduce to "not claimed", so completed missions awaiting a claim count
            // too. The first three in list order become active and the rest queue: five unclaimed
            // missions give three active and two queued.
            if ((!mission.completed && !mission.claimed) || (mission.completed && !mission.claimed))
            {
                if (count < 3)
                {
                    count++;
                    _activeMissions.Add(mission);
                }
                else
                {
                    _uncompletedMissions.Add(mission);
                }

            }
           
        }
    }

    private void LoadDataBaseForce()
    {
        ValidateDatabase();

        Missions missionList = Resources.Load("Missions/MissionList") as Missions;
        foreach (var mission in missionList.missionList)
        {
            // Only missions marked for the build are kept, and a mission already present is not
            // added twice.
            if (!_missions.Contains(mission) && mission.includeInTheBuild)
            {
                _missions.Add(mission);
            }
        }
        
        MissionProgress Data = MobileSaveLoadManager.LoadData<MissionProgress>("data5");

        if (Data != null)
        {
            foreach (var savedMission in Data.missions)
            {
                foreach (Mission mission in _missions)
                {
                    if (mission.reference == savedMission.referenceId)
                    {
                        mission.UpdateProgress(savedMission.completed, savedMission.claimed, savedMission.progress);
                    }
                }
            }
        }
        else
        {
            // With no saved file, the initial state of every mission is written at once.
            SaveMissionData();
        }

        SeperateMissions();
    }

    private void SaveMissionProgress(Mission mission)
    {
        foreach (Mission savedMission in _missions)
        {
            // Updates only the first mission with the same reference before rewriting the whole
            // file.
            if (savedMission.reference == mission.reference)
            {
                savedMission.UpdateProgress(mission.completed, mission.claimed, mission.progress);
                break;
            }
        }

        SaveMissionData();
    }

    private void SaveMissionData()
    {
        MissionProgress save = new MissionProgress();
        foreach (var mission in _missions)
        {
            SavedMission saveData = new SavedMission(mission);
            save.missions.Add(saveData);
        }
        MobileSaveLoadManager.SaveData<MissionProgress>("data5", save);


    }

    private void ValidateDatabase()
    {
        // All setup here depends on _missions being null, so once the lists exist this method
        // attempts no further load.
        if (_missions == null)
        {
            _missions = new List<Mission>();
            if (_uncompletedMissions == null)
            {
                _uncompletedMissions = new List<Mission>();
            }
            if (_activeMissions == null)
            {
                _activeMissions = new List<Mission>();

            }
            if (_missionProgress == null)
            {
                _missionProgress = new MissionProgress();
            }


            if (!_isDatabaseLoaded)
            {
                LoadDatabase();
            }
        }
    }
    #endregion
}
