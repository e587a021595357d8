/*
 * A ScriptableObject asset: one dialog tagged with an id, as ordered lines.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogItem : ScriptableObject
{
    public string id;
    public List<DialogData> dialogs = new List<DialogData>();
}
