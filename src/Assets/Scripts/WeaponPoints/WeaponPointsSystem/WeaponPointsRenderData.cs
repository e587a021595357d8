/*
 * Serializable beast and name sprites for one beast type.
 */
using UnityEngine;
using System;

[Serializable]
public class WeaponPointsRenderData
{

	public BeastType ID;
	public Sprite BeastSprite;
	public Sprite NameSprite;
}
