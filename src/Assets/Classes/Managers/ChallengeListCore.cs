/*
 * Asset holding a list of ChallengeCore assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengeListCore : ScriptableObject
{
    public List<ChallengeCore> challenges = new List<ChallengeCore>();
}
