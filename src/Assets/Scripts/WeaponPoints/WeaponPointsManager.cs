/*
 * Whenever application focus changes, in either direction, pushes user data online if a user
 * handler exists.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;

public class WeaponPointsManager : MonoBehaviour
{
    

    void OnApplicationFocus(bool isResumed)
	{
	  		

		if(PrefabMonoSingleton< GameManager >.Instance.amazonManager.userHandler != null)
		{

	    	PrefabMonoSingleton< GameManager >.Instance.amazonManager.userHandler.SaveUserDataOnline();

		}

    }

}
