using System;

// An ad zone and the views left for it today (GameData.AdCapList).
[Serializable]
public class SerializableKeyValue
{
    public string Key;
    public int Value;
}
