using System;
using UnityEngine;

// A round: catalogue row of LevelList, the player's progress on it, and how its scene plays.
[Serializable]
public class LevelData
{
    public string sceneName;
    public string LevelName;
    public string roundName;
    public int OBROTRAScore;

    public bool unlocked;
    public bool completed;
    public int playerScore;
    public int latestScore;

    public SwarmMode swarmMode;
    public bool isBossRound;
    public bool hasIntro;
    public bool hideControlsAtStart;
    public bool hidePlayerOnStart;
    public Vector3 playerStartingPosition;
    public float roundEndDelay;

    public void UpdateLevelData(bool completed, bool unlocked, int playerScore)
    {
        this.completed = completed;
        this.unlocked = unlocked;
        this.playerScore = playerScore;
    }
}
