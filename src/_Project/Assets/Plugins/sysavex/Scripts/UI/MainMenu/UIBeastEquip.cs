/*
 * Beast card on the loadout panel: Open shows the saved beast's name, image and description or the
 * empty state, UnequipBeast clears the saved beast, and the selection button asks the slot panel
 * to open beast selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBeastEquip:MonoBehaviour
{

	public Text beastName;
	public Text beastDescription;
	public Image beastImage;
	public GameObject equiped;
	public GameObject unEquiped;
	private GameManager gameManager;
	private SlotSelectionPanel slotSelectionPanel;

	public void Init(SlotSelectionPanel slotSelectionPanel, GameManager gameManager)
	{
		this.slotSelectionPanel = slotSelectionPanel;
		this.gameManager = gameManager;
	}

	public void Open()
	{
		string savedBeast = gameManager.gameLoader.GameData.EquipedBeast;
		// A null or empty saved name means no beast is equipped.
		if (!string.IsNullOrEmpty(savedBeast))
		{
			var beast = gameManager.beastsLoader.LoadBeast(savedBeast);

			UpdateUI(beast);

			equiped.gameObject.SetActive(true);
			unEquiped.gameObject.SetActive(false);
		}
		else
		{
			equiped.gameObject.SetActive(false);
			unEquiped.gameObject.SetActive(true);
		}
	}

	public void OpenBeastSelectionPanel()
	{
		slotSelectionPanel.OpenBeastPanel();
	}

	public void UnequipBeast()
	{
		equiped.gameObject.SetActive(false);
		unEquiped.gameObject.SetActive(true);
		// Saving an empty string is what Open later reads as no beast.
		gameManager.gameLoader.EquipedBeast(string.Empty);
	}

	private void UpdateUI(BeastsData data)
	{
		beastName.text = data.beastName;
		beastImage.sprite = data.image;
		beastDescription.text = data.description;
	}
}
