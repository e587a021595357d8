/*
 * A ScriptableObject asset whose list holds the LevelData entries of the rounds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelList : ScriptableObject
{
    public List<LevelData> levelList = new List<LevelData>();
}
