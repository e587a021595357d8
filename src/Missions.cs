/*
 * ScriptableObject asset holding an editable list of Mission definitions.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Missions : ScriptableObject
{
	public List<Mission> missionList = new List<Mission>();
}
