/*
 * Shows one beast's image on a card and passes that beast back to the selection panel when the
 * card is picked. Init must run first, because it supplies both the image and the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBeastCard : MonoBehaviour {

	public Image beastImage;

	BeastsData beastData;
	BeastsSelectionPanel beastsPanel;

	public void Init (BeastsSelectionPanel beastsPanel, BeastsData data) {
		this.beastsPanel = beastsPanel;
		beastData = data;
		beastImage.sprite = data.image;
	}

	/// <summary>
	/// Hands the panel the same data object that Init received.
	/// </summary>
	public void SelectBeast () {
		beastsPanel.SelectBeast (beastData);
	}
}
