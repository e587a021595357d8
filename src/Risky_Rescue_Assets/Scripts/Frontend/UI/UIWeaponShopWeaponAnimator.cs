/*
 * Plays the purchase reveal for a bought weapon. WeaponPurchased sets the icon, stores the points
 * for that weapon's rarity and starts the animation. When the award animation completes, the
 * finish trigger is sent. Animation_Event_AnimationCompleted credits the stored points.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopWeaponAnimator : MonoBehaviour {

	const string start = "Start";
	const string finish = "Finish";

	public Image weaponImage;
	public AwardAnimation awardAnimation;

	Animator animator;
	int points;

	WeaponLoader weaponLoader;

	/// <summary>
	/// The handler is attached only while this object is enabled and removed again on disable.
	/// </summary>
	void OnEnable() {
		awardAnimation.Event_Animation_Completed += AwardAnimation_Event_Animation_Completed;
	}

	void OnDisable() {
		awardAnimation.Event_Animation_Completed -= AwardAnimation_Event_Animation_Completed;
	}

	public void Init (GameManager gameManager) {
		weaponLoader = gameManager.weaponLoader;

		animator = GetComponent<Animator> ();
		awardAnimation = GetComponent<AwardAnimation> ();
	}

	public void WeaponPurchased(string weapon) {
		weaponImage.sprite = weaponLoader.GetWeaponIcon (weapon);

		WeaponItem data = weaponLoader.GetWeaponData (weapon);
		points = WeaponPointsSystem.GetPointsFromRarety (data.weaponRarety);
		animator.SetTrigger (start);
	}

	void AwardAnimation_Event_Animation_Completed() {
		animator.SetTrigger (finish);
	}

	/// <summary>
	/// Credits whatever points the most recent WeaponPurchased stored.
	/// </summary>
	void Animation_Event_AnimationCompleted() {
		WeaponPointsSystem.Credit (points);
	}

}
