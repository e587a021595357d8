/*
 * Runs the beast-reveal sequence and the info card for weapon point nodes. NodeUnlocked and
 * ShowInfo both copy the node's beast sprite and remember the node; OnShowCard later reads that
 * remembered node. The unlock path waits before it plays the reveal animation, while ShowInfo
 * shows the card at once. OnHideCard undoes the card and zooms the camera out through a sibling
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointCanvasController : MonoBehaviour
{

	public Animator BeastRevealAnimatior;
	public WeaponPointInfoPopup card;
	public Image Beast;
	WeaponPointNode unlockedNode;

	void Start()
	{

	}

	public void NodeUnlocked(WeaponPointNode node)
	{
		Beast.sprite = node.GetComponent<WeaponPointNodeRenderer>().Beast.sprite;
		unlockedNode = node;
		// Invoke finds the method by name. Unlocked then waits 2 more seconds, so the card appears
		// 5 seconds after this call.
		Invoke("Unlocked", 3.0f);
	}

	void Unlocked()
	{
		Invoke("OnShowCard", 2.0f);
		BeastRevealAnimatior.SetTrigger("Unlocked");
	}

	public void ShowInfo(WeaponPointNode node)
	{
		Beast.sprite = node.GetComponent<WeaponPointNodeRenderer>().Beast.sprite;
		unlockedNode = node;
		OnShowCard();
	}

	public void OnShowCard()
	{
		card.ShowInfo(unlockedNode);
		BeastRevealAnimatior.SetTrigger("ShowTrigger");
	}

	public void OnHideCard()
	{
		BeastRevealAnimatior.ResetTrigger("ShowTrigger");
		BeastRevealAnimatior.SetTrigger("Hide");
		card.Hide();
		// Expects a WeaponPointsCameraController on the same GameObject.
		GetComponent<WeaponPointsCameraController>().ZoomOut();
	}
}
