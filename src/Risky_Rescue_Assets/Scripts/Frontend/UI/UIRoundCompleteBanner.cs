/*
 * Shows a "round completed" banner only for finished levels. The sprite is picked by matching the
 * level's name exactly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoundCompleteBanner : MonoBehaviour {

	public Image completeBanner;

	public Sprite labsCompleted;
	public Sprite sewersCompleted;
	public Sprite gameConventionCompleted;
	public Sprite towerCompleted;

	public void Init(LevelData data) {
		// The image is hidden for levels that are not completed, so no sprite needs to be chosen
		// for them.
		completeBanner.enabled = data.completed;

		if (data.completed) {
			// A completed level whose name matches none of these cases keeps whatever sprite the
			// image already had, and that sprite is shown.
			switch (data.LevelName) {
				case "LABS":
					completeBanner.sprite = labsCompleted;
					break;
				case "SEWERS":
					completeBanner.sprite = sewersCompleted;
					break;
				case "GAMES CONVENTION":
					completeBanner.sprite = gameConventionCompleted;
					break;
				case "ILLUMINATI TOWER":
					completeBanner.sprite = towerCompleted;
					break;
			}
		}
	}
}
