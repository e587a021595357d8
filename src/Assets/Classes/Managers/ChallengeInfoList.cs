/*
 * Asset holding a list of ChallengeInfo assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengeInfoList : ScriptableObject
{
    public List<ChallengeInfo> challenges = new List<ChallengeInfo>();
}
