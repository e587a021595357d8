/*
 * Loads the weapon points scene when pressed.
 */
using UnityEngine;

public class WeaponPointsSystemButtonHandler : MonoBehaviour
{

    public void OnPress()
    {
		LoadingManager.LoadScene("WeaponPoints");
    }
}
