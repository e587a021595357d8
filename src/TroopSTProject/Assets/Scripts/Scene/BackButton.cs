/*
 * Saves the user data online when a user handler exists, then loads the scene that was active
 * before.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public void OnPress()
    {
        if (PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler != null)
            PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler.SaveUserDataOnline();

        LoadingManager.LoadScene(LoadingManager.PreviousScene);
    }
}
