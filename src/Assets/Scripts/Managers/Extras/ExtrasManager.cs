/*
 * Finds every IAddGameplayManager component under this object, including disabled ones unless the
 * flag is cleared, and calls Init on each with the gameplay manager.
 */
using UnityEngine;

public class ExtrasManager : MonoBehaviour
{
    public bool includeDisabledObjects = true;

    public void Init(GamePlayManager gameplayManager)
    {
        IAddGameplayManager[] ExtrasClasses = GetComponentsInChildren<IAddGameplayManager>(includeDisabledObjects);

        foreach (IAddGameplayManager Class in ExtrasClasses)
        {
            Class.Init(gameplayManager);
        }
    }
}
