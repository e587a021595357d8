/*
 * Asset pairing a daily challenge with the entity level data entries for its enemies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengeCore : ScriptableObject
{
    public DailyChallenge challenge;
    public List<EntityLevelData> enemyPrefabs = new List<EntityLevelData>();
}
