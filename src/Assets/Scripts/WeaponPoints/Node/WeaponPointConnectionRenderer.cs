/*
 * Colours a connection dot sprite. TurnOn forces the full colour, and TurnOff goes back to the
 * stored full or empty state.
 */
using UnityEngine;

public class WeaponPointConnectionRenderer : MonoBehaviour
{
    public Color FullDot;
    public Color EmptyDot;
    bool IsFull;

    private SpriteRenderer image;

    void Awake()
    {
        image = GetComponent<SpriteRenderer>();
    }

    public void TurnOn()
    {
        image.color = FullDot;
    }

    public void TurnOff()
    {
        // Restores whichever colour SetIsFull last chose, so the effect of a TurnOn can be undone.
        image.color = IsFull ? FullDot : EmptyDot;
    }

    public void SetIsFull(bool full)
    {
        IsFull = full;
        TurnOff();
    }
}
