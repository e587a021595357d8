/*
 * Destroys its own game object as soon as Awake runs.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour {

	void Awake() {
		Destroy (gameObject);
	}
}
