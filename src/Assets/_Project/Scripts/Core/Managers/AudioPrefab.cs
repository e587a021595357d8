using System;
using UnityEngine;

// A sound the scripts hand to SoundManager.
[Serializable]
public class AudioPrefab
{
    public AudioClip clip;
}
