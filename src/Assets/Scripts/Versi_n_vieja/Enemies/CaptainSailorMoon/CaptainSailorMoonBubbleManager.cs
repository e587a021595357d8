/*
 * Hands the boss reference to every child bubble, inactive ones included, since
 * GetComponentsInChildren is called with true.
 */
using UnityEngine;

public class CaptainAnimeBubbleManager : MonoBehaviour
{
    public void Init(CaptainSailorMoon boss)
    {
        var bubbles = GetComponentsInChildren<CaptainAnimeBubble>(true);
        foreach(CaptainAnimeBubble bubble in bubbles)
        {
            bubble.Init(boss);
        }
    }
}
