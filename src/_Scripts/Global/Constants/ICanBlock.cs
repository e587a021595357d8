using UnityEngine;

//States that let an enemy block hits
public interface ICanBlock
{
    bool IsInvisible { get; set; }
    int LowHealth { get; }
    int LowHealthBehaviorCounter { get; }
    Animator BlockEffect { get; }
}
