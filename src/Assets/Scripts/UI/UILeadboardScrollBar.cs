/*
 * Controls the leaderboard scrollbar: a chicken-head sprite that changes at one end, and a handle
 * that can be revealed and made usable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeadboardScrollBar : MonoBehaviour 
{
    public Scrollbar scrollbar;
    public Image handle;
    public Image backSideOfHandle;
    public Image chickenHead;
    public Sprite chickenMax;
    public Sprite chickenNormal;

    public void ChangeHead(float value)
    {
        // The scrollbar value runs from 0 to 1. Only an exact 1 shows the max sprite.
        if (value == 1)
            chickenHead.sprite = chickenMax;
        else
            chickenHead.sprite = chickenNormal;
    }

    public void ActivateScrollBar()
    {
        handle.enabled = true;
        backSideOfHandle.enabled = true;
        scrollbar.interactable = true;
    }
}
