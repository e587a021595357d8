using UnityEngine;

public class CompleteAnimation : MonoBehaviour {

	private void Animation_Event_Completed()
    {
    }
}
