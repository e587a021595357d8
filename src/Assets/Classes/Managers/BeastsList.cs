/*
 * A ScriptableObject asset listing BeastsData assets; the list starts empty, not null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BeastsList : ScriptableObject
{
    public List<BeastsData> list = new List<BeastsData>();
}
