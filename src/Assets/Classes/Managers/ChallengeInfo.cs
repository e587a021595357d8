/*
 * Asset with a challenge's title, description, reward, image and timer flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ChallengeInfo : ScriptableObject
{
    public string title;
    public string description;
    public int reward;
    public Sprite image;
    public bool hasTimer;
}
