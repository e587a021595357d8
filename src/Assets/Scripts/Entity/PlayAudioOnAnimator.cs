/*
 * Plays one of its audios through the game's sound manager, chosen either by clip name or by array
 * index. A name matches the first non-null entry whose clip has that name; if nothing matches, it
 * only logs a warning.
 */
using UnityEngine;

//Plays the sounds that animation events (and some scripts) ask for
public class PlayAudioOnAnimator : MonoBehaviour
{
    public AudioPrefab[] audios;

    public void PlayAudioFromAnimator(string audioName)
    {
        foreach (AudioPrefab audio in audios)
        {
            if (audio != null && audio.clip != null && audio.clip.name == audioName)
            {
                GameManager.Instance.soundManager.PlayFXSound(audio);
                return;
            }
        }

        Debug.LogWarning("PlayAudioOnAnimator: no audio " + audioName);
    }

    public void PlayAudioFromAnimatorByIndex(int index)
    {
        GameManager.Instance.soundManager.PlayFXSound(audios[index]);
    }
}
