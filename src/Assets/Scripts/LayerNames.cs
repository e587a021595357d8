/*
 * Holds the layer name strings that Layer looks up to build its masks.
 */
using UnityEngine;

public class LayerNames
{
	public static readonly string EnviromentLayer = "Enviroment";
	public static readonly string Clickable3DLayer = "Clickable3D";
}
