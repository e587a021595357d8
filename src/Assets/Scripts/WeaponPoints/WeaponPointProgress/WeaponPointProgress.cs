/*
 * Names the node whose progress this object displays.
 */
using UnityEngine;

public class WeaponPointProgress : MonoBehaviour {

    public WeaponPointNode Target;

}
