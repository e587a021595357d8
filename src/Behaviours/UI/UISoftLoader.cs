/*
 * Empty pop-up type that inherits all its behaviour from PopUp unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoftLoader : PopUp 
{
}
