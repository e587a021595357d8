/*
 * A serializable mission made of its definition fields and its saved state: progress, completed
 * and claimed.
 */
using System;

[Serializable]
public class Mission
{
    public string reference;
    public string description;
    public int target;
    public int reward;
    public bool includeInTheBuild;

    public int progress;
    public bool completed;
    public bool claimed;

    // True once the progress reaches the target.
    public bool MissionIncrease()
    {
        progress++;
        if (progress >= target)
        {
            // Progress is clamped, so with target 3 a fourth call leaves progress at 3 and still
            // returns true.
            progress = target;
            completed = true;
        }
        return completed;
    }

    /// <summary>
    /// Sets all three values as given, with no check against target.
    /// </summary>
    public void UpdateProgress(bool completed, bool claimed, int progress)
    {
        this.completed = completed;
        this.claimed = claimed;
        this.progress = progress;
    }
}
