/*
 * Caches the WeaponPointNode on the same GameObject when the component starts.
 */
using UnityEngine;

public class WeaponPointNodeButtonHandler : MonoBehaviour
{
    WeaponPointNode WPNode;

    void Start()
    {
        WPNode = GetComponent<WeaponPointNode>();
    }
}
