/*
 * Holds four serializable float edges, left, right, top and bottom, which the constructor sets
 * together.
 */
using UnityEngine;

[System.Serializable]
public class Borders
{
	public float left;
	public float right;
	public float top;
	public float bottom;
	
	public Borders(float Left,float Right,float Top,float Bottom)
	{
		left   = Left;
		right  = Right;
		top    = Top;
		bottom = Bottom;
	}
}
