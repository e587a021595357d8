/*
 * A ScriptableObject asset holding a list of WeaponItem definitions.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeaponsList : ScriptableObject
{
    public List<WeaponItem> list = new List<WeaponItem>();
}
