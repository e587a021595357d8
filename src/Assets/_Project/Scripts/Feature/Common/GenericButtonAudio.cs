/*
 * On click, plays the assigned sound effect through the game manager's sound manager.
 */
using UnityEngine;

public class GenericButtonAudio : MonoBehaviour
{
    public AudioPrefab audio;

    public void PlayClickAudio()
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(audio);
    }
}
