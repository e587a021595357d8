/*
 * Manages two sources of beast data: the static beast definitions in the Resources asset at
 * beastsDataPath, and the player's per-beast progress (points and unlock state), persisted through
 * MobileSaveLoadManager under the key "data8". Every public method first calls ValidateDatabase,
 * which loads the progress once. If no save is found, a default entry is created for each of ten
 * beasts and written out straight away. LoadUnlockedBeasts joins the two sources by beast type.
 * The save methods merge node or server data into the progress list before writing it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeastsLoader
{
    const string beastsDataPath = "Beasts/BeastsList";

    /// <summary>
    /// Static, so it is shared by every instance, while _beastsProgress belongs to each instance.
    /// </summary>
    static bool isDatabaseLoaded = false;

    #region Public Properties

    private BeastsProgress _beastsProgress;

    #endregion

    /// <summary>
    /// Returns an Object.Instantiate copy of the first definition whose beastName matches, or null
    /// if none matches. The copy is a separate object from the list asset, which is unloaded before
    /// returning.
    /// </summary>
    public BeastsData LoadBeast(string beastName)
    {
        ValidateDatabase();
        var database = Resources.Load<BeastsList>(beastsDataPath);
        BeastsData beastData = null;

        foreach (BeastsData bData in database.list)
        {
            if (bData.beastName == beastName)
            {
                beastData = Object.Instantiate(bData);
                break;
            }
        }

        Resources.UnloadAsset(database);

        return beastData;
    }

    /// <summary>
    /// Collects the IDs of non-null unlocked entries, then returns the definitions whose beastType
    /// is among them, in the asset's order. Unlike LoadBeast, these are the asset's own objects,
    /// not copies, and the asset is left loaded.
    /// </summary>
    public List<BeastsData> LoadUnlockedBeasts()
    {
        ValidateDatabase();
        List<BeastType> unlockedBeastTypes = new List<BeastType>();

        foreach (WeaponPointUserData wfUD in _beastsProgress.beasts)
        {
            if (wfUD != null)
                if (wfUD.Unlocked)
                {
                    unlockedBeastTypes.Add(wfUD.ID);
                }
        }

        var database = Resources.Load<BeastsList>(beastsDataPath);
        List<BeastsData> unlockedBeasts = new List<BeastsData>();

        foreach (BeastsData bData in database.list)
        {
            // The break adds each definition at most once, even if its type appears twice in the
            // progress list.
            foreach (BeastType wft in unlockedBeastTypes)
            {
                if (bData.beastType == wft)
                {
                    unlockedBeasts.Add(bData);
                    break;
                }
            }

        }
        return unlockedBeasts;
    }

    /// <summary>
    /// Returns the live progress list rather than a copy, so a caller's changes are written out by
    /// the next save.
    /// </summary>
    public List<WeaponPointUserData> GetBeastsProgress()
    {
        ValidateDatabase();
        return _beastsProgress.beasts;
    }

    public void LoadDatabase()
    {
        if (!isDatabaseLoaded)
        {
            LoadDataBaseForce();
            isDatabaseLoaded = true;
        }

    }

    /// <summary>
    /// Copies points and unlock state from every server record whose iD equals the entry's ID cast
    /// to int. Records with no matching entry are ignored, and if several records match, the last
    /// one wins.
    /// </summary>
    public void OverwriteBeastsFile(List<AWSBeasts> beasts)
    {
        ValidateDatabase();
        foreach (WeaponPointUserData item in _beastsProgress.beasts)
        {
            foreach (AWSBeasts wData in beasts)
            {
                if ((int)item.ID == wData.iD)
                {
                    item.Points = wData.points;
                    item.Unlocked = wData.unlocked;
                }
            }
        }
        BeastsDataSave();
    }

    /// <summary>
    /// Adds the node's data only if that object isn't already listed; the file is saved either way.
    /// </summary>
    public void SaveUnlockBeast(WeaponPointNode node)
    {
        ValidateDatabase();
        WeaponPointUserData wPointUserData = node.UserData;

        if (!_beastsProgress.beasts.Contains(wPointUserData))
        {
            _beastsProgress.beasts.Add(wPointUserData);
        }

        BeastsDataSave();
    }

    /// <summary>
    /// Same merge as SaveUnlockBeast for every node, but with a single write at the end; wfUD only
    /// stages each node's UserData.
    /// </summary>
    public void Save(WeaponPointNode[] Nodes)
    {
        ValidateDatabase();
        WeaponPointUserData[] wfUD = new WeaponPointUserData[Nodes.Length];

        for (int i = 0; i < Nodes.Length; i++)
        {
            wfUD[i] = Nodes[i].UserData;

            if (!_beastsProgress.beasts.Contains(wfUD[i]))
            {
                _beastsProgress.beasts.Add(wfUD[i]);
            }
        }
        BeastsDataSave();
    }

    /// <summary>
    /// Clearing also empties any list previously returned by GetBeastsProgress, since it is the
    /// same object. Resetting the flag makes the next call reload from storage.
    /// </summary>
    public void UnloadDatabase()
    {
        if (_beastsProgress != null)
        {
            _beastsProgress.beasts.Clear();
        }

        _beastsProgress = null;
        isDatabaseLoaded = false;
    }

    private void BeastsDataSave()
    {
        MobileSaveLoadManager.SaveData<BeastsProgress>("data8", _beastsProgress);
    }

    void LoadDataBaseForce()
    {
        BeastsProgress bp = MobileSaveLoadManager.LoadData<BeastsProgress>("data8");

        // A null result means no saved progress. Defaults are built and saved immediately, so the
        // next load reads them back.
        if (bp == null)
        {
            _beastsProgress = new BeastsProgress();
            CreateNodes(_beastsProgress);
            BeastsDataSave();
        }
        else
        {
            _beastsProgress = bp;
        }
    }

    private void ValidateDatabase()
    {
        if (!isDatabaseLoaded)
        {
            LoadDatabase();
        }
    }

    /// <summary>
    /// Builds one entry per beast type with its display name; Points and Unlocked keep
    /// WeaponPointUserData's defaults. Entries go into _beastsProgress, which is the same object as
    /// the parameter at the only call site.
    /// </summary>
    private void CreateNodes(BeastsProgress beastprogress)
    {
        List<WeaponPointUserData> Nodes = new List<WeaponPointUserData>();

        WeaponPointUserData Simple = new WeaponPointUserData();
        Simple.Name = "Pidgicle";
        Simple.ID = BeastType.TUTORIAL;
        Nodes.Add(Simple);

        WeaponPointUserData Rage = new WeaponPointUserData();
        Rage.Name = "Flamer";
        Rage.ID = BeastType.RAGE;
        Nodes.Add(Rage);

        WeaponPointUserData Doctor = new WeaponPointUserData();
        Doctor.Name = "Dr.Spore";
        Doctor.ID = BeastType.DOCTOR;
        Nodes.Add(Doctor);

        WeaponPointUserData Shield = new WeaponPointUserData();
        Shield.Name = "Fortress";
        Shield.ID = BeastType.DEFENSE;
        Nodes.Add(Shield);

        WeaponPointUserData Speed = new WeaponPointUserData();
        Speed.Name = "Revs";
        Speed.ID = BeastType.SPEED;
        Nodes.Add(Speed);

        WeaponPointUserData Damage = new WeaponPointUserData();
        Damage.Name = "Roid-rage";
        Damage.ID = BeastType.DAMAGE;
        Nodes.Add(Damage);

        WeaponPointUserData DoT = new WeaponPointUserData();
        DoT.Name = "Headache";
        DoT.ID = BeastType.DOT;
        Nodes.Add(DoT);

        WeaponPointUserData Resurrection = new WeaponPointUserData();
        Resurrection.Name = "Rezuregg";
        Resurrection.ID = BeastType.RESURRECTION;
        Nodes.Add(Resurrection);

        WeaponPointUserData Vampire = new WeaponPointUserData();
        Vampire.Name = "Leech";
        Vampire.ID = BeastType.VAMPIRE;
        Nodes.Add(Vampire);

        WeaponPointUserData TimeStop = new WeaponPointUserData();
        TimeStop.Name = "Timeline";
        TimeStop.ID = BeastType.TIMESTOP;
        Nodes.Add(TimeStop);

        for (int i = 0; i < Nodes.Count; i++)
        {
            if (!_beastsProgress.beasts.Contains(Nodes[i]))
            {
                _beastsProgress.beasts.Add(Nodes[i]);
            }
        }
    }
}
