/*
 * Info card that shows a node's configured name and whether the node is locked, and starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointInfoPopup : MonoBehaviour
{
	public Text Name;
	public Text UnlockedText;

	public GameObject Root;
	// Use this for initialization
	void Start ()
	{
		Hide();
	}
	
	public void Hide()
	{
		Root.SetActive(false);
	}

	public void Show()
	{
		Root.SetActive(true);
	}

	public void ShowInfo(WeaponPointNode weaponPointNode)
	{
        Name.text = weaponPointNode.ConfigData.Name;
        // Reads UserData.Unlocked, which WeaponPointNode.Unlock sets before its delayed DoUnlock
        // runs.
        UnlockedText.text = weaponPointNode.UserData.Unlocked ? "unlocked" : "locked";
        Show();
	}
}
