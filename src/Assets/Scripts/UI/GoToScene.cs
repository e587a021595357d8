/*
 * Loads the scene named in SceneName through LoadingManager when pressed.
 */
using UnityEngine;

public class GotoScene : MonoBehaviour 
{
    public string SceneName;

    public void OnPress()
    {
        LoadingManager.LoadScene(SceneName);
    }
}
