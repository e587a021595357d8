using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class PlayVideo : MonoBehaviour
{
	AudioSource _audio;
	
	 void Awake(){
	}

	void Start(){
	}

	void Update(){
#if UNITY_ANDROID && !UNITY_EDITOR

#else
		SkipVideo ();
#endif
	}

	void SkipVideo(){
	}
}
