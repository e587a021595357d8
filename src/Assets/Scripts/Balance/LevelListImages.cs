/*
 * A ScriptableObject asset listing LevelDataImages assets, one background sprite each.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelListImages : ScriptableObject
{
    public List<LevelDataImages> levelImages = new List<LevelDataImages>();
}
