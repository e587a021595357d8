/*
 * Groups an enemy's health bar, stun icon and charge warning and switches the stun icon or the
 * whole UI on and off.
 */
using UnityEngine;

public class EnemyUI : MonoBehaviour
{
    public UIEnemyHealthBar healthBar;
    public GameObject stunnedIcon;
    public UIEnemyCharge chargeWarning;

    public void ActivateStunImage(bool activate) {
        stunnedIcon.gameObject.SetActive(activate);
    }

    public void ActivateUI(bool toggle) {
        gameObject.SetActive(toggle);
    }
}
