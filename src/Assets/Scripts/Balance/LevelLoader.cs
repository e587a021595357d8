/*
 * Tracks per-level progress by combining the level list stored as a Resources asset with the
 * unlocked, completed and best-score values saved in the "data2" slot. ValidateDatabase loads and
 * merges both once, guarded by a static flag, and the queries call it first. Levels are looked up
 * by scene name, level name, round name or position. Completing rounds marks progress, unlocks the
 * next position in the list and writes a fresh Levels snapshot. Images and enemy lists come from
 * separate Resources assets whose entries are read by the same position as the level list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

[Serializable]
public class Level
{
    public string sceneName = " ";
    public bool unlocked;
    public bool completed;
    public int playerScore;

    public Level() { }

    public Level(string SceneName, bool Unlocked, bool Completed, int PlayerScore)
    {
        this.sceneName = SceneName;
        this.unlocked = Unlocked;
        this.completed = Completed;
        this.playerScore = PlayerScore;
    }
}

/// <summary>
/// Wrapper written as the saved snapshot; its constructor creates the list so SaveLevelProgress can
/// add to it at once.
/// </summary>
[XmlRoot("Level Data")]
public class Levels
{
    [XmlArray("Levels"), XmlArrayItem("Level")]
    public List<Level> levelDataList;

    public Levels()
    {
        levelDataList = new List<Level>();
    }
}

[Serializable]
public class Round
{
    /// <summary>
    /// Serialized as an XML attribute named Name rather than as an element.
    /// </summary>
    [XmlAttribute("Name")]
    public string roundName = " ";
    public int index;
    public int playerTopScore;
    public bool completed;
    public bool unlocked;
}

public class LevelLoader
{
    private const string itemsPath = "Prefabs/Game/Items/";

    private List<LevelData> _levelDataList;
    private static bool _isDatabaseLoaded = false;

    public List<LevelData> LevelList
    {
        get
        {
            ValidateDatabase();
            return _levelDataList;
        }
    }
    /// <summary>
    /// Clears the loaded list and resets the shared flag, so the next query reloads from the asset
    /// and storage. The list must already be loaded, since Clear on a null list throws.
    /// </summary>
    public void UnloadDatabase()
    {
        _levelDataList.Clear();
        _isDatabaseLoaded = false;
    }

    public List<Entity> LoadItems()
    {
        // Loads every Entity under Resources/Prefabs/Game/Items/ on each call; nothing is cached.
        Entity[] items = Resources.LoadAll(itemsPath, typeof(Entity)).Cast<Entity>().ToArray();

        return items.ToList();
    }

    public List<string> GetUnlockedLevels()
    {
        ValidateDatabase();
        var levelList = new List<string>();
        List<LevelData> result = _levelDataList.FindAll(delegate(LevelData item) { return (item.unlocked == true); });
        foreach (LevelData levelData in result)
        {
            levelList.Add(levelData.sceneName);
        }
        return levelList;
    }

    public List<string> GetCompletedLevels()
    {
        ValidateDatabase();
        var levelList = new List<string>();
        List<LevelData> result = _levelDataList.FindAll(delegate(LevelData item) { return (item.completed == true); });
        foreach (LevelData levelData in result)
        {
            levelList.Add(levelData.sceneName);
        }
        return levelList;
    }

    public void OverwriteLevelData(List<string> completedRounds)
    {
        ValidateDatabase();
        foreach (var completedRound in completedRounds)
        {
            LevelData sceneRound = _levelDataList.Find(delegate(LevelData item) { return (item.sceneName == completedRound); });

            if (sceneRound != null)
            {
                sceneRound.completed = true;
                sceneRound.unlocked = true;
            }
        }
        // Unlocks by position, not by name: three completed rounds unlock index 2, and an empty
        // list unlocks index 0. More names than levels gives an index past the end, which throws.
        int latestIndex = Math.Max(completedRounds.Count - 1, 0);
        LevelData nextRound = _levelDataList[latestIndex];
        if (nextRound != null)
            nextRound.unlocked = true;

        // Every level that follows a completed one is unlocked before the snapshot is saved.
        CheckForUnlockedLevel();
        SaveLevelProgress();

    }

    public void GetEntities(out EntityLevelData[] out_enemies, string loadedLevel)
    {
        ValidateDatabase();

        List<Entity> entities = new List<Entity>();
        List<EntityLevelData> foeList = new List<EntityLevelData>();
        if (entities == null)
        {
            entities = new List<Entity>();
        }

        LevelListResources levelResources =
            Resources.Load("Levels/LevelResourcesList") as LevelListResources;


        if (levelResources != null)
        {
            // loadedLevel must be a known scene, because its position selects the matching
            // resourcesList entry; a missing name gives -1.
            int index = _levelDataList.FindIndex(delegate(LevelData item) { return (item.sceneName == loadedLevel); });
            foreach (EntityLevelData enemy in levelResources.resourcesList[index].enemyPrefabs)
            {
                // Enemies whose Entity is an EnemyBase are kept, and so are entries with no
                // Entity, in their original order; any other Entity type is left out of
                // out_enemies.
                if (enemy.Entity is EnemyBase)
                {
                    foeList.Add(enemy);
                    entities.Add(enemy.Entity);
                    continue;
                }

                if (enemy.Entity == null)
                {
                    foeList.Add(enemy);
                    entities.Add(null);
                }
            }
           
        }
        out_enemies = foeList.ToArray();
        Resources.UnloadAsset(levelResources);
    }

    public int GetRoundIndex(string roundName)
    {
        ValidateDatabase();
        int index = _levelDataList.FindIndex(delegate(LevelData item) { return (item.roundName == roundName); });
        return index;
    }

    public int GetLevelIndex(string LevelName)
    {
        ValidateDatabase();
        int index = _levelDataList.FindIndex(delegate(LevelData item) { return (item.LevelName == LevelName); });
        return index;
    }

    public LevelData GetLevelDatebyIndex(int index)
    {
        ValidateDatabase();
        return _levelDataList[index];
    }

    public Sprite GetLevelImages(string loadedLevel)
    {
        ValidateDatabase();

        LevelListImages levelResources =
            Resources.Load("Levels/LevelImagesList") as LevelListImages;


        // The index defaults to 0 and is looked up only when the image list asset loads; that list
        // must line up with the level list by position.
        int index = 0;
        if (levelResources != null)
        {
            index = _levelDataList.FindIndex(delegate(LevelData item) { return (item.sceneName == loadedLevel); });
        }

        LevelDataImages images = UnityEngine.Object.Instantiate(levelResources.levelImages[index]);
        Resources.UnloadAsset(levelResources);

        return images.roundImageBackground;
    }

    public LevelData GetLevelDetailsbySceneName(string sceneName)
    {
        ValidateDatabase();
        LevelData data = _levelDataList.Find(delegate(LevelData item) { return (item.sceneName == sceneName); });
        return data;
    }


    public LevelData GetLatestCompletedLevel()
    {
        ValidateDatabase();
        // Takes the completed level furthest down the list. When none is completed it falls back
        // to the first level, and First throws InvalidOperationException on an empty list.
        LevelData result = _levelDataList.FindLast(delegate(LevelData item) { return item.completed; });

        if(result == null)
        {
            result = _levelDataList.First();
        }
        return result;
    }

    public List<AWSScore> GetRoundScores()
    {
        ValidateDatabase();
        List<AWSScore> listScores = new List<AWSScore>();
        foreach (LevelData item in _levelDataList)
        {
            // One score per level, including levels never played, each reporting its stored best.
            AWSScore score = new AWSScore(item.sceneName, item.playerScore);
            listScores.Add(score);
        }

        return listScores;
    }

    public bool IsLevelUnlocked(string levelName)
    {
       ValidateDatabase();
        LevelData result = _levelDataList.Find(delegate(LevelData item) { return (item.LevelName == levelName); });
        if (result != null)
        {
            return result.unlocked;
        }
        return false;
    }

    public LevelData GetLevelByName(string levelName)
    {
        ValidateDatabase();
        LevelData result = _levelDataList.Find(delegate(LevelData item) { return (item.LevelName == levelName); });
        if (result != null)
        {
            return result;
        }
        return null;
    }

    public LevelData GetLevelDataByRoundName(string roundName)
    {
        ValidateDatabase();
        LevelData result = _levelDataList.Find(delegate(LevelData item) { return (item.roundName == roundName); });
        if (result != null)
        {
            return result;
        }
        return null;
    }

    public void RoundCompleted(string sceneName, int playerScore)
    {
        ValidateDatabase();
        LevelData result = _levelDataList.Find(delegate(LevelData item) { return (item.sceneName == sceneName); });
        if (result != null)
        {
            result.completed = true;
            // latestScore always takes the new score while playerScore keeps the best: a best of
            // 150 and a run of 120 store 120 as latest and leave 150.
            result.latestScore = playerScore;

            if (playerScore > result.playerScore)
            {
                result.playerScore = playerScore;
            }

            // The next level in list order is unlocked; the last level has none, and an unknown
            // scene name saves nothing.
            int index = _levelDataList.IndexOf(result);
            index = index + 1;
            if (index < _levelDataList.Count)
            {
                _levelDataList[index].unlocked = true;
            }
          
                SaveLevelProgress();
            
           
        }
    }

    #region Loaders




    private void LoadLevelForce()
    {
        LevelList levelList = Resources.Load("Levels/LevelList") as LevelList;
        // Level definitions come from Resources/Levels/LevelList; saved progress only updates
        // matching scene names, and saved scenes missing from the asset are ignored.
        _levelDataList = levelList.levelList;

        Levels playerProgress = MobileSaveLoadManager.LoadData<Levels>("data2");

        if (playerProgress != null)
        {
            foreach (var savedLevel in playerProgress.levelDataList)
            {
                foreach (LevelData levelData in _levelDataList)
                {
                    if (levelData.sceneName == savedLevel.sceneName)
                    {
                        levelData.UpdateLevelData(savedLevel.completed, savedLevel.unlocked, savedLevel.playerScore);
                    }

                }

            }
            // Unlocks made here stay in memory until the next SaveLevelProgress writes them.
            CheckForUnlockedLevel();
          
        }
        else
        {
            // With no saved progress, the asset's initial state is written as the first snapshot.
            SaveLevelProgress();
        }

        Resources.UnloadAsset(levelList);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// A single forward pass, so unlocks cascade: with levels 0 and 1 completed and 1 and 2 locked,
    /// index 1 unlocks at step 0 and index 2 at step 1. It only unlocks and never locks.
    /// </summary>
    public void CheckForUnlockedLevel()
    {
        for (int i = 0; i < _levelDataList.Count; i++)
        {
            if (_levelDataList[i] != null)
            {
                int nextIndex = i + 1;
                if (nextIndex < _levelDataList.Count) // in case the last round is successfully completed the game crashes
                {
                    if (_levelDataList[nextIndex] != null)
                    {
                        if (_levelDataList[i].completed && !_levelDataList[nextIndex].unlocked)
                        {
                            _levelDataList[nextIndex].unlocked = true;
                        }
                    }
                }
            }
        }
    }

    private void SaveLevelProgress()
    {
        // Only scene name, unlocked, completed and best score are saved, so latestScore and any
        // other LevelData fields are not stored in this slot.
        Levels levels = new Levels();
        foreach (var levelData in _levelDataList)
        {
            Level savedLevel = new Level(levelData.sceneName, levelData.unlocked, levelData.completed,
                levelData.playerScore);
            levels.levelDataList.Add(savedLevel);
        }
        MobileSaveLoadManager.SaveData<Levels>("data2", levels);
    }

    private void ValidateDatabase()
    {
        // The static flag makes loading run once per process until UnloadDatabase resets it.
        if (!_isDatabaseLoaded)
        {
            LoadLevelForce();
            _isDatabaseLoaded = true;
        }
    }
    #endregion
}
