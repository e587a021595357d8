/*
 * Asset holding a list of ChallengeID assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengeList : ScriptableObject
{
    public List<ChallengeID> challenges = new List<ChallengeID>();
}
