/*
 * Asset holding a challenge id and a build-inclusion flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ChallengeID : ScriptableObject
{
    public string id;
    public bool includeInTheBuild;
}
