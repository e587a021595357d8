/*
 * Large beast card in the beast selection panel: SetCard fills it and remembers the name, Close
 * returns it to the empty state, and Equip logs the choice, saves the name and goes back through
 * the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBigBeastCard:MonoBehaviour
{

	public Image beastImage;
	public Text beastDescription;
	public Text beastNameComponent;
	public GameObject equipedCard;
	public GameObject unequiped;
	private string beastName;
	private MainMenuManager mainMenuManager;
	private BeastsSelectionPanel beastsPanel;

	public void Init(BeastsSelectionPanel beastsPanel, MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;
		this.beastsPanel = beastsPanel;
        // Starts in the empty state until a beast is set.
        equipedCard.SetActive(false);
		unequiped.SetActive(true);
	}

	public void SetCard(BeastsData beast)
	{
		// Equip uses this stored name, so SetCard must come before Equip.
		beastName = beast.beastName;
		beastImage.sprite = beast.image;
		beastDescription.text = beast.description;
		beastNameComponent.text = beast.beastName;
		equipedCard.SetActive(true);
		unequiped.SetActive(false);
	}

	public void Close()
	{
        equipedCard.SetActive(false);
        unequiped.SetActive(true);
	}

	public void Equip()
	{
		AnalyticsHelper.BeastEquip(new Dictionary<string, object> { { "beast-name", beastName } });
		mainMenuManager.GameManager.gameLoader.EquipedBeast(beastName);
		beastsPanel.BackButton();
	}
}
