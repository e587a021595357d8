/*
 * Creates and toggles scene effects for weapons that need them outside the weapon object. Init
 * loads a prefab for each recognised weapon name and parents it at this object's origin; names it
 * doesn't match are ignored, leaving that field unset by Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialWeaponsFeedback : MonoBehaviour
{
	private const string Break = "Break";

	public GameObject bloodPool;
	public GameObject rapture;
	public GameObject thawsIce;
	public Animator thawAnimator;
	

	public void Init(List<string> weapons)
	{
		foreach (var w in weapons)
		{
			switch (w)
			{
				case "HESUS TOAST":
					rapture = Instantiate(Resources.Load<GameObject>("Prefabs/Game/Weapons/Hesus Toast Ray"));
					rapture.transform.SetParent(transform);
					rapture.transform.localPosition = Vector3.zero;
					break;
				case "THAW'S HAMMER":
					thawsIce =
						Instantiate(Resources.Load<GameObject>("Prefabs/Game/Weapons/Thaw's_Hammer_Freeze"));
					thawAnimator = thawsIce.GetComponentInChildren<Animator>();
					thawsIce.transform.SetParent(transform);
					thawsIce.transform.localPosition = Vector3.zero;
					break;
				case "THE DWARF MAKER":
					bloodPool = Instantiate (Resources.Load<GameObject> ("Prefabs/Game/Weapons/DwarfMaker_BloodSplat"));
					bloodPool.transform.SetParent (transform);
					bloodPool.transform.localPosition = Vector3.zero;
					break;
			}
		}
	}

	public void SetBloodActive(bool state)
	{
		// Detaches the blood pool so it stays in place, and schedules its destruction two seconds
		// later whatever state is passed.
		bloodPool.transform.SetParent(null);
		bloodPool.SetActive(state);
		Destroy(bloodPool, 2f);
	}

	public void SetRaptureActive(bool state)
	{
		rapture.SetActive(state);
	}

	public void BreakIce()
	{
		thawAnimator.SetTrigger(Break);
	}

	public void SetThawActive(bool state)
	{
		thawsIce.SetActive(state);
	}
}
