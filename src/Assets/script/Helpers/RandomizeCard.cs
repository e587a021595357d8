/*
 * Shows a prefab briefly: Init activates it and starts a coroutine on the given MonoBehaviour that
 * deactivates it after 0.4 seconds. If that behaviour is disabled or destroyed first, the
 * coroutine stops and the prefab stays visible.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RandomizeCard
{
    public GameObject prefab;
    float delay = 0.4f;

    public void Init(MonoBehaviour monobehavior)
    {
        prefab.SetActive(true);
        monobehavior.StartCoroutine(ShowWeapon(delay));
    }

    IEnumerator ShowWeapon(float delay)
    {
        yield return new WaitForSeconds(delay);  
        prefab.SetActive(false);
    }
}
