/*
 * Keeps a static, lazily filled copy of the arena entries from the Resources asset
 * "Arena/ArenaList", with a parallel list of each kept entry's enemy. Reading either property
 * triggers the first load.
 */
using System.Collections.Generic;

using UnityEngine;

public class ArenaDataLoader
{
    private static List<ArenaItem> arenaList = null;
    private static List<EnemyBase> enemiesList;

    public static List<ArenaItem> ArenaItemList
    {
        get
        {
            ValidateDatabase();
            return arenaList;
        }
    }

    public static List<EnemyBase> EnemiesList
    {
        get
        {
            ValidateDatabase();
            return enemiesList;
        }
    }

    private static bool _isDatabaseLoaded;

    public static void LoadDatabase()
    {
        if (!_isDatabaseLoaded)
        {
            LoadDataBaseForce();
            _isDatabaseLoaded = true;
        }
    }

    /// <summary>
    /// The lists stay non-null after clearing, so the properties return them empty until
    /// LoadDatabase is called again.
    /// </summary>
    public static void ClearDatabase()
    {
        arenaList.Clear();
        enemiesList.Clear();
        _isDatabaseLoaded = false;
    }

    static void LoadDataBaseForce()
    {
        ValidateDatabase();
        var database = (ArenaList)Resources.Load("Arena/ArenaList");
        foreach (ArenaItem arenaItem in database.enemiesList)
        {
            // Skips duplicates and entries not marked for the arena, adding to both lists together
            // so they stay index-aligned.
            if (!arenaList.Contains(arenaItem) && arenaItem.isIncludedOnTheArena)
            {
                arenaList.Add(arenaItem);
                enemiesList.Add(arenaItem.enemy);
            }

        }
    }

    static void ValidateDatabase()
    {
        // The lists are created before LoadDatabase because the load re-enters here and must find
        // them non-null.
        if (arenaList == null || enemiesList == null)
        {
            arenaList = new List<ArenaItem>();
            enemiesList = new List<EnemyBase>();
            if (!_isDatabaseLoaded)
            {
                LoadDatabase();
            }
        }
    }
}
