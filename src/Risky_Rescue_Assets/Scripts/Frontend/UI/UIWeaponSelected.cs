/*
 * Holds one equipped-weapon slot's icon and weapon name. Index is the slot's position among its
 * siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelected : MonoBehaviour {
	
	public Image weaponImage;
	public bool IsSelected { get; set; }
	public int Index { get; private set; }
	public string WeaponName { get; private set; }

	/// <summary>
	/// Index is read once here, so moving the slot afterwards does not update it. Any weaponImage
	/// set in the inspector is replaced by this object's own Image.
	/// </summary>
	public void Awake () {
		weaponImage = GetComponent<Image> ();
		Index = transform.GetSiblingIndex ();
	}

	public void SetSlotDetails(string wName, Sprite sprite) {
		weaponImage.sprite = sprite;
		WeaponName = wName;
	}
	
}
