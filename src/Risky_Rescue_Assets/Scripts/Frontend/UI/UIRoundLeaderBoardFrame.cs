/*
 * Gives the leaderboard frame a level-specific sprite. The level name must match one of these
 * strings exactly, or the current sprite is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoundLeaderBoardFrame : MonoBehaviour {

	public Image frame;

	public Sprite labsFrame;
	public Sprite sewersFrame;
	public Sprite gameConventionFrame;

	public void Init(string level) {
		switch (level) {
			case "LABS":
				frame.sprite = labsFrame;
				break;
			case "SEWERS":
				frame.sprite = sewersFrame;
				break;
			case "GAMES CONVENTION":
				frame.sprite = gameConventionFrame;
				break;
		}
	}

}
