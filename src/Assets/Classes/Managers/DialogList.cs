/*
 * A ScriptableObject asset gathering DialogItem assets into a single list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogList : ScriptableObject
{
    public List<DialogItem> list = new List<DialogItem>();
}
