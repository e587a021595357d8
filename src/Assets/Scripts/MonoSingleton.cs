/*
 * Gives each MonoBehaviour subclass T a static Instance. The first access finds an existing T in
 * the scene, or, when there is none, creates a named GameObject carrying a new T. Later accesses
 * return the cached object.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T:MonoBehaviour
{
    static T _instance;
	public static T Instance
	{
		get{
		if( _instance == null )
		{
                _instance = FindObjectOfType(typeof(T)) as T;

                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    return _instance;
                }
		
			if( _instance == null )
			{
				GameObject instance = new GameObject();
                         _instance = instance.AddComponent<T>();
				instance.name = "[Singleton]  " + typeof(T).ToString();
			}

			return _instance;
		}
			
		return _instance;
		}
	}
}
