/*
 * Holds the Inspector-assigned text and image references that display one selected weapon's name,
 * background, picture and description.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectedWeaponCard : MonoBehaviour
{
    public Text weaponNameComponent;
    public Image background;
    public Image weapon;
    public Text weaponDescription;
}
