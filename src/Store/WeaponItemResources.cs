/*
 * The three sprites of one weapon: icon, weapon sprite and second hand sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponItemResources
{
    public Sprite weaponIcon;
    public Sprite weaponSprite;
    public Sprite secondHandSprite;
}
