/*
 * A ScriptableObject asset holding a list of sprite sets for weapons.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeaponResourcesList : ScriptableObject
{
    public List<WeaponItemResources> list = new List<WeaponItemResources>();
}
