/*
 * Moves this object to the world position of the named object once, at Start.
 */
using UnityEngine;

public class TutorialUIPositionMe : MonoBehaviour {

    public string gameObjectName;

	void Start () {
        // GameObject.Find returns only active objects. The named object must exist and be active
        // when Start runs, or the lookup returns null and this line throws.
        transform.position = GameObject.Find(gameObjectName).transform.position;
	}
}
