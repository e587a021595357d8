/*
 * Keeps the player's saved GameData in memory and writes it to the "data1" save slot through
 * MobileSaveLoadManager. Reads go through ValidateGameData. On first use it loads the file, or
 * creates and saves a fresh GameData when none exists, then runs the once-a-day reset of ad
 * counters and counts a session. Each mutator changes fields and calls GameDataSave at once, so
 * every change goes straight to storage. Some mutators skip ValidateGameData and rely on an
 * earlier read or LoadDatabase having already set _gameData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameLoader 
{

    private GameData _gameData;
    /// <summary>
    /// Static, so it is shared by every GameLoader while _gameData belongs to one instance; once
    /// any instance has loaded, the load path does not run again in this process.
    /// </summary>
    private static bool _isDatabaseLoaded = false;
 #region EventHandlers
 
    public static event Action ArenaScoreHasChnaged;
#endregion



    public GameData GameData
    {
        get
        {
            ValidateGameData();
            return _gameData;
        }
    }

    public string[] EquipedWeapons
    {
        get
        {
            ValidateGameData();
            return _gameData.equipedWeapons;
        }
    }

    public void FacebookPopUpShowed()
    {
        _gameData.showFacebooKPopup = false;
        GameDataSave();
    }






    public int GetWeaponPoints()
    {
        ValidateGameData();
        return _gameData.currentWeaponsPoints;
    }



   
    /// <summary>
    /// Overwrites the local currencies, weapon points, slot state, slot ad counter, session count
    /// and tag with the remote record's values, replacing rather than adding, then saves.
    /// </summary>
    public void SaveMergedUserData(AWSUser userData)
    {
        ValidateGameData();
        _gameData.facebookLiked = userData.facebookLiked;
        _gameData.twitterFollowed = userData.twitterLiked;

        _gameData.currentIllumi = userData.soft_currency;
        _gameData.currentHardCurrency = userData.hard_currency;
        _gameData.currentWeaponsPoints = userData.weaponPoints;
        _gameData.slotIsUnlocked = userData.slotUnlocked;
        _gameData.slotAdCounter = userData.ads_watched;
        _gameData.sessions = userData.sessions;
        _gameData.userTag = userData.user_tag;

        

        GameDataSave();

    }


  



    public void LoadDatabase()
    {
        if (!_isDatabaseLoaded)
        {
            LoadDataLocally();
            _isDatabaseLoaded = true;
        }
    }

  

    public float GetSFXSourceVolume()
    {
        ValidateGameData();
        return _gameData.sfxVolume;
    }
    public float GetMusicSourceVolume()
    {
        ValidateGameData();
        return _gameData.musicVolume;
    }

    public void SetMasterMusic(float volume)
    {
        _gameData.musicVolume = volume;
        GameDataSave();
    }

    public void SetMasterSFX(float volume)
    {
        _gameData.sfxVolume = volume;
        GameDataSave();
    }

    public void EquipedBeast(string beastName)
    {
        ValidateGameData();
        _gameData.EquipedBeast = beastName;
        GameDataSave();
    }

    public void BeastSlotUnlocked()
    {
        ValidateGameData();
        _gameData.showFourthSlotUnlock = false;
        GameDataSave();
    }


    public void SaveAdCap(string adzone, object capLeft)
    {
        ValidateGameData();
      
        // Creates the map on first use when GameData has none yet.
        if (_gameData.mAdCaps == null)
        {
            _gameData.mAdCaps = new CustomDictionary<string, object>();
        }
        _gameData.mAdCaps.Add(adzone, capLeft);

        GameDataSave();
    }

    public void EquipedWeapon(string weaponName, int slot)
    {
        ValidateGameData();
        // slot indexes the equipedWeapons array directly, so it must be within that array's bounds
        // or an IndexOutOfRangeException is thrown.
        _gameData.equipedWeapons[slot] = weaponName;
        GameDataSave();
    }

    public void SaveUnlockSlotState()
    {
        _gameData.slotIsUnlocked = true;
        GameDataSave();
    }

   

    public void VideoWatched(string zone)
    {
        // Each known ad zone advances its own daily counter; any other zone changes nothing but
        // still triggers a save.
        switch (zone)
        {
          
            case "wep_slot_unlock_rewarded":
                _gameData.slotAdCounter++;
                break;          
            case "pack_rewarded":
             _gameData.cardSwapAdCounter++;
           
                break;
            case "skip_rewarded":
                _gameData.missionAdCounter++;
                break;          
        }
        GameDataSave();
    }

    public void UpdateFreeIllumiDealTime(DateTime newIllumiTime)
    {
        _gameData.freeIllumiDateTime = newIllumiTime;
        GameDataSave();
    }

    public void UpdateWatchVideoDealTime(DateTime watchVideoTime)
    {
        _gameData.watch_video_wait_time = watchVideoTime;
        GameDataSave();
    }


    public void SaveControlSettings(bool controls)
    {
        _gameData.rightHandedControls = controls;
        GameDataSave();
    }

    public void SaveAudioSettings(float sfxVolume, float musicVolume)
    {
        _gameData.sfxVolume = sfxVolume;
        _gameData.musicVolume = musicVolume;
        GameDataSave();
    }

    public void UpdateLeaderBoardTime()
    {
        _gameData.lastLeaderboardUpdate = DateTime.UtcNow;
        GameDataSave();
    }


    public void SaveSurvivorScore(int score)
    {
        // Only a strictly higher score is kept: with a best of 500, a score of 500 or 480 does
        // nothing, while 520 is saved and then raises ArenaScoreHasChnaged.
        if (score > _gameData.arenaScore)
        {
            _gameData.arenaScore = score;
            GameDataSave();
            if (ArenaScoreHasChnaged != null)
                ArenaScoreHasChnaged();
        }
    }





    public void UpdateGameDataHasShowedRate()
    {
        _gameData.hasShowRateUs = true;
        GameDataSave();
    }

    public void UpdateGameDataRateReminder()
    {
        _gameData.hasPostPonedRateUs = true;
        _gameData.hasShowRateUs = true;
        _gameData.rateUsReminder = DateTime.UtcNow;
        GameDataSave();
    }

    public void IllumiTopUp(int illumi)
    {
        _gameData.currentIllumi += illumi;
        GameDataSave();
    }

    public void IllumiDeduct(int illumi)
    {
        _gameData.currentIllumi -= illumi;
        // Clamps at zero instead of going negative: 30 illumi minus 50 gives -20, which is stored
        // as 0.
        if (_gameData.currentIllumi < 0)
            _gameData.currentIllumi = 0;
        GameDataSave();
    }


    public void GameDataSave()
    {
        MobileSaveLoadManager.SaveData<GameData>("data1", _gameData);
    }

    public SerializableKeyValue[] GetAdCapList()
    {
        ValidateGameData();
        return GameData.AdCapList;
    }

    public void SaveAdCapList(SerializableKeyValue[] _caps)
    {
        ValidateGameData();
        _gameData.AdCapList = _caps;
        GameDataSave();
    }


    public bool GetDailyBonusAvailable()
    {
        ValidateGameData();
        // A default DateTime means no bonus was ever collected, so it is available without asking
        // DateManager.
        if (_gameData.lastCollectedDailyBonus == default(DateTime))
            return true;
        else
            return DateManager.HasDayAdvanced(_gameData.lastCollectedDailyBonus);
    }
    public void SaveDailyBonusCollection()
    {
        ValidateGameData();
        // Stores the coming midnight by adding the minutes left in the day: at 22:15 elapsed is
        // 1335 and the cooldown is 105, giving 00:00 the next day. Seconds are kept, so 22:15:40
        // yields 00:00:40.
        DateTime now = UnbiasedTime.Instance.Now();
        int dayMinutes = 1440; //60 minutes * 24 hours = total day
        int elapsedMinutes = (now.Hour * 60) + now.Minute;
        int coolDownTimeInMinutes = dayMinutes - elapsedMinutes;
        _gameData.lastCollectedDailyBonus = now.AddMinutes(coolDownTimeInMinutes);
        GameDataSave();
    }


    #region Loaders
    private void LoadDataLocally()
    {
        GameData Data = MobileSaveLoadManager.LoadData<GameData>("data1");
        // With nothing saved yet, a fresh GameData is written at once so the slot exists on the
        // next launch.
        if (Data == null)
        {
            _gameData = new GameData();
            MobileSaveLoadManager.SaveData<GameData>("data1", _gameData);
        }
        else
        {
            _gameData = Data;
        }

        CheckWhenPlayerLoggedIn();
    }

    #endregion

    #region Private Methods

    private void CheckWhenPlayerLoggedIn()
    {
        DateTime _lastUpdatedDate =_gameData.lastUpdatedTime;

        // When DateManager reports at least one day since the stamp, the chosen weapon deal and
        // the three daily ad counters reset, and the stamp moves to the current UTC time.
        if (DateManager.DaysSince(_lastUpdatedDate) > 0)
        {
            _gameData.weaponDealChosenWeapon =string.Empty;
            _gameData.cardSwapAdCounter = 0;
            _gameData.missionAdCounter = 0;
            _gameData.slotAdCounter = 0;
			_gameData.lastUpdatedTime = DateTime.UtcNow;
        }



		// Runs on every load whether or not the day changed, so each load counts one session.
		_gameData.sessions ++;

        GameDataSave();


    }

    private void ValidateGameData()
    {
        // A placeholder GameData is made first so the getters never return null; LoadDatabase then
        // replaces it with the stored data on the first call.
        if (_gameData == null)
        {
            _gameData = new GameData();
        }
        if (!_isDatabaseLoaded)
        {
            LoadDatabase();
        }
    }

    #endregion
}
