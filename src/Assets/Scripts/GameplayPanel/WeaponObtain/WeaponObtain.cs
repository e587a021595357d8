/*
 * When opened, the panel runs the base open and then hands itself to its weapon purchase widget.
 */
using UnityEngine;

public class WeaponObtain : GameplayPanel {

    public UIWeaponPurchase weaponPurchase;

    public override void Open(string panelName, params object[] parameters)
    {
        base.Open(panelName, parameters);
        weaponPurchase.Init(this);
    }
}
