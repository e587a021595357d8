using UnityEngine;

// One line of a dialog, shown on the left or the right panel.
[System.Serializable]
public partial class DialogData
{
    public string characterName;
    public string text;
    public Sprite face;
    public bool leftSide;
}
