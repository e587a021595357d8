/*
 * Shows a charge fill image beside the player and mirrors it horizontally each time it is enabled,
 * so it faces the player's direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChargeIndicator : MonoBehaviour
{
    public Image chargeIndicator, chargeIndicatorBackground;

    PlayerBase player;

    /// <summary>
    /// Reads player on every enable, so Init must run before the object is first enabled.
    /// </summary>
    private void OnEnable() {
        var scale = transform.localScale;

        // Facing left sets x scale to -1, and any other direction sets 1. Only x changes, so y and
        // z keep their values.
        if (player.Direction == Vector3.left) {
            if (scale.x != -1f)
            {
                scale.x = -1f;
            }
        } else {
            if (scale.x != 1f)
            {
                scale.x = 1f;
            }
        }

        // Each enable starts the charge at empty.
        chargeIndicator.fillAmount = 0f;
        transform.localScale = scale;
    }

    public void Init(PlayerBase player) {
        this.player = player;
    }

    public void UpdateChargeIndicator(float charge) {
        chargeIndicator.fillAmount = charge;
    }
}
