/*
 * A floor switch that turns the linked electric puddle on for cooldown seconds and shows the off
 * sprite meanwhile, then restores the on sprite and turns the puddle off.
 */
using System.Collections;
using UnityEngine;

public class ElectricPoolSwitch : InteractableArea
{
    public float cooldown;
    public Sprite switchOff;
    public ElectricPuddle puddle;
    public SpriteRenderer spriteRenderer;
    private Sprite switchOn;

    private void Awake()
    {
        // The sprite set in the scene is cached as the on sprite so the cooldown coroutine can
        // restore it.
        switchOn = spriteRenderer.sprite;
    }

    protected override void OnTriggerStay2D(Collider2D other)
    {
        // While the puddle is live the stay is ignored, so the switch cannot fire again during its
        // cooldown.
        if (!puddle.IsTrapActive)
        {
            base.OnTriggerStay2D(other);
        }
    }

    protected override void OnStayAction()
    {
        puddle.ActivateTrap(true);
        StartCoroutine(EnableSwitch(cooldown));
        spriteRenderer.sprite = switchOff;
    }

    protected override void OnExitAction()
    {
    }

    private IEnumerator EnableSwitch(float time)
    {
        yield return new WaitForSeconds(time);
        spriteRenderer.sprite = switchOn;
        puddle.ActivateTrap(false);
    }
}
