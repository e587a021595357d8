/*
 * Shop mode UI manager that adds nothing to the base UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopController : UIManager
{
}
