/*
 * Summons a beast mode: starting the state swaps the hand sprite and plays the summon animation,
 * then a coroutine fires the transform event after half a second and spends the charge one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class CockSock : SpecialWeapons
{
	private const float HATCHING_TIME = 0.5f;

	private void Start()
	{
		weaponDuration = 10;
		skipAttackAnimation = true;
	}

	public override void OnSpecialWeaponStateStart()
	{
		this.player.weaponManager.rightHand.sprite = this.leftHand;

		player.PlayerAnimator.SetTrigger("SummonCock");
		isActive = true;

		StartCoroutine(SummonCock());
	}

	private void SetFXActive(bool state)
	{
		weaponFX.SetActive(state);
		animator.enabled = state;
	}

	private IEnumerator SummonCock()
	{
		yield return new WaitForSeconds(HATCHING_TIME);
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_COCK));

		isActive = false;
		yield return new WaitForSeconds(1);

		DecreaseCharges();
		ChargesCheck();
	}
}
