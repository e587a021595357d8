/*
 * An asset listing LevelDataResources entries, each an ordered list of EntityLevelData enemy
 * counts and wave separators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelListResources : ScriptableObject
{
    public List<LevelDataResources> resourcesList = new List<LevelDataResources>();
}

[Serializable]
public class LevelDataResources
{
    public List<EntityLevelData> enemyPrefabs = new List<EntityLevelData>();
}
