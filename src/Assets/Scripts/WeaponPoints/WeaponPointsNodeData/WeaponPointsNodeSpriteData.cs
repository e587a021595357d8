/*
 * Serializable pair of window sprites, full and smashed, one set per node tier.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponPointsNodeSpriteData
{

    public Sprite WindowFull;
    public Sprite WindowSmashed;

}
