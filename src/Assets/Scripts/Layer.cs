/*
 * Lazily builds single-bit layer masks from layer names and caches each one in a static field,
 * with zero meaning not yet computed.
 */
using UnityEngine;

public class Layer 
{
	static int _enviromentLayerMask = 0;
	static public int enviromentLayerMask {
		get 
		{
			if (Layer._enviromentLayerMask == 0) {
				// Shifting 1 by the layer index gives that layer's mask bit, so layer 8 becomes
				// 256.
				Layer._enviromentLayerMask = (1 << LayerMask.NameToLayer (LayerNames.EnviromentLayer));
			}
			return Layer._enviromentLayerMask;
		}
	}

	static int _clickable3DLayerMask;
	public static int clickable3DLayerMask {
		get 
		{
			if (Layer._clickable3DLayerMask == 0) {
				Layer._clickable3DLayerMask = (1 << LayerMask.NameToLayer (LayerNames.Clickable3DLayer));
			}
			return Layer._clickable3DLayerMask;
		}
	}
}
