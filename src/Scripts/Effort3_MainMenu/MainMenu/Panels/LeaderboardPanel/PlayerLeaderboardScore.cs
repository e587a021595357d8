/*
 * Writes the two given integer scores as plain text into two UI Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class PlayerLeaderboardScore : MonoBehaviour
{

	public Text myScore;
	public Text obrotraScore;

	public void Open(int MyScore, int OBROTRAScore)
	{
		myScore.text = MyScore.ToString();
		obrotraScore.text = OBROTRAScore.ToString();
	}
}
