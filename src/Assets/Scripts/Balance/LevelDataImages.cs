/*
 * A ScriptableObject asset holding one background sprite.
 */
using UnityEngine;

[System.Serializable]
public class LevelDataImages : ScriptableObject
{
    public Sprite roundImageBackground;
}
