/*
 * ScriptableObject asset holding the tip strings that TipsLoader reads from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TipsContainer : ScriptableObject
{
	public List<string> list = new List<string>();
}
