/*
 * Player form names; the COCK_SOCK value contains a space.
 */
using UnityEngine;

public class PlayerForms
{
    public const string OBROTRA = "OBROTRA";
    public const string BEAST = "BEAST";
    public const string ASMUND = "ASMUND";
    public const string COCK_SOCK = "COCK SOCK";
}
