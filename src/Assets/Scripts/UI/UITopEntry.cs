/*
 * Shows one row of the leaderboard's top list: name, score, rank, profile picture and an optional
 * crown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopEntry : MonoBehaviour 
{
    public Text entryName;
    public Text entryScore;
    public Image entryPicture;
    public Image crown;
    public Text indexText;

    public LeaderboardFBEntry Entry { get; private set; }

    public void UpdateEntry(int index, LeaderboardFBEntry entry)
    {
        // The row is activated even when entry is null, in which case its previous content stays.
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (entry != null)
        {
            Entry = entry;
            entryScore.text = Entry.Score.ToString();
            entryName.text = Entry.Name;
            // index is zero-based, so 0 displays "1".
            indexText.text = (index + 1).ToString();
            // Without a picture, the current sprite is kept; SetPicture can supply one later.
            if (entry.ProfilePicture != null)
                entryPicture.sprite = entry.ProfilePicture;
        }
    }

    public void SetPicture(Sprite picture)
    {
        if (picture != null)
        {
            entryPicture.sprite = picture;
        }
    }

    public void EnableCrown()
    {
        if (crown != null)
            crown.gameObject.SetActive(true);
    }
}
