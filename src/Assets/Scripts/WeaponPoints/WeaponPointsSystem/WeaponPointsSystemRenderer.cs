/*
 * Shows the weapon-point count in a label and slides the child panel in or out.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointsSystemRenderer : MonoBehaviour
{

	public Text Label;
	public Text ChangeLabel;
	public Image NavigateButton;


	/// <summary>
	/// Kept apart from the stored balance so the label can step by one as each animated icon
	/// arrives or leaves; UpdateUI resyncs it.
	/// </summary>
	int DisplayedPoints;

	Vector3 StartPos;
	Vector3 EndPos;

	public void Show()
	{

		UpdateUI();
		GetComponentInChildren< WeaponPointsDisplayPanelController >().Show();

	}

	public void Hide()
	{

		UpdateUI();
		GetComponentInChildren< WeaponPointsDisplayPanelController >().Hide();

	}

	public void PointAnimatedIn()
	{
		DisplayedPoints++;
		RenderWP();
	}

	public void PointAnimatedOut()
	{
		DisplayedPoints--;
		RenderWP();
	}

	public void UpdateUI()
	{
		DisplayedPoints = WeaponPointsSystem.AvailablePoints;
		RenderWP();
	}

	void RenderWP()
	{
		Label.text = string.Format( "{0}", DisplayedPoints );
	}

	void HideChangeText()
	{

		ChangeLabel.gameObject.SetActive( false );

	}
}
