/*
 * Asset types for challenge artwork: a list asset holding left and right background sprite pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengeBackgroundList : ScriptableObject
{
    public List<ChallengeBackgrounds> challenges = new List<ChallengeBackgrounds>();
}

[Serializable]
public class ChallengeBackgrounds : ScriptableObject
{
    public Sprite leftBackground;
    public Sprite rightBackground;
}
