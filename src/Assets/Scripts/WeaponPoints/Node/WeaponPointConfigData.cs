/*
 * Fixed description of a beast node: its display name, its tier (which sets how many points it
 * needs) and its ID.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPointConfigData
{
	public string Name;
	public int Tier;
	public BeastType ID;
}
