/*
 * Serializable save record for one beast: its name, the points spent on it, its unlock flag and
 * its ID.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPointUserData
{
	public string Name;
	public int Points;
	public bool Unlocked;
	public BeastType ID;
}
