/*
 * A ScriptableObject asset describing one beast: name, type, description and sprite.
 */
using UnityEngine;

[System.Serializable]
public class BeastsData : ScriptableObject
{
    public string beastName;
    public BeastType beastType;
    public string description;
    public Sprite image;
}
