/*
 * A ScriptableObject asset holding the arena roster as an editable list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ArenaList : ScriptableObject
{
    public List<ArenaItem> enemiesList = new List<ArenaItem>();
}
