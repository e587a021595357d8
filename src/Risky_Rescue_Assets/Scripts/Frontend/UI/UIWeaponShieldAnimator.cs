/*
 * Drives the weapon-points shield and its counter. UpdatePoints sets the start and target values
 * and can save the target straight away. StartCounterAnimation then counts the label up each
 * frame, and OnPointsGiven fires once when the target is reached. Init must run before the shield
 * triggers or a save.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShieldAnimator : MonoBehaviour {

	const string start = "Start";
	const string finish = "Finish";

	public Text counter;
	public System.Action OnPointsGiven;

	bool giveWeaponPoints;
	Animator animator;
	float points;
	float totalPoints;

	GameLoader gameLoader;

	void Update () {
		if (giveWeaponPoints) {
			// The value eases toward totalPoints + 1 because Lerp only ever gets closer to its
			// target and never lands on it. Aiming one point past the total lets the floored value
			// actually reach totalPoints. For example, with 10 available and 20 as the target, it
			// heads for 21 and stops at 20.
			points = Mathf.Lerp (points, totalPoints+1, Time.deltaTime);
			counter.text = Mathf.FloorToInt (points).ToString ();
			if(Mathf.FloorToInt(points) >= Mathf.FloorToInt(totalPoints)) {
				// The exact total is written here so the label does not stop on a rounded
				// intermediate value.
				counter.text = totalPoints.ToString ("F0");
				giveWeaponPoints = false;
				if (OnPointsGiven != null) {
					OnPointsGiven ();
				}
			}
		}
	}

	public void Init (GameManager gameManager) {
		gameLoader = gameManager.gameLoader;

		animator = GetComponent<Animator> ();
	}

	public void BringShield () {
		animator.SetTrigger (start);
	}

	public void RemoveShield () {
		animator.SetTrigger (finish);
	}

	public void StartCounterAnimation () {
		giveWeaponPoints = true;
	}

	/// <summary>
	/// With saveData set, the new total is stored and saved before the counter has even started.
	/// </summary>
	public void UpdatePoints(int extraPoints, bool saveData = true) {
		points = WeaponPointsSystem.AvailablePoints;
		totalPoints = points + extraPoints;
		counter.text = points.ToString("F0");
		if (saveData) {
			gameLoader.GameData.currentWeaponsPoints = (int)totalPoints;
			gameLoader.GameDataSave ();
		}
	}

}
