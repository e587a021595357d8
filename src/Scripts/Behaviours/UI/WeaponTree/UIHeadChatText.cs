/*
 * Chat box that sets a speaker name, dialogue text and head sprite, and shows or hides its
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeadChatText : MonoBehaviour 
{
    public Text Name;
    public Image headImage;
    public Text dialog;

	public void UpdateChatUI(string nameText, string chat, Sprite bossHead)
    {
        Name.text = nameText;
        dialog.text = chat;
        headImage.sprite = bossHead;
	}

    public void ActivateUI(bool activate)
    {
        gameObject.SetActive(activate);
    }
}
