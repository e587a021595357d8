/*
 * Shows a two-sided conversation loaded by id, one entry per advance, with a short lockout between
 * advances. StartDialog runs the one-time Init, loads the DialogItem from the GameManager's
 * dialogsLoader, resets the position and shows the first entry. Next shows each later entry. After
 * the last entry it raises Event_DialogWithIdCompleted, hides both sides and the background, and
 * stops FX sound. Update works with Next through startTime: the advance button comes back only
 * once timer passes rate.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIDialogs : PrefabMonoSingleton<UIDialogs>
{
    public UIHeadChatText leftSide;
    public UIHeadChatText rightSide;
    public Image buttonImage;
    public GameObject dialogBackground;

    /// <summary>
    /// Also the lock for Next: while true, button presses are ignored until Update clears it after
    /// rate seconds.
    /// </summary>
    public bool startTime = false;
    float timer = 0;

    public delegate void DialogWithIdCompletedDelegate(string id);
    public static event DialogWithIdCompletedDelegate Event_DialogWithIdCompleted;

    public float rate = 0.2f;
    /// <summary>
    /// Index of the next entry to show in conversation.dialogs, not of the one on screen.
    /// </summary>
    int index = 1;
    DialogItem conversation;
    string id;
    bool initialized;

    private void Update()
    {
        if (startTime)
        {
            timer += Time.deltaTime;
            if(timer > rate)
            {
                buttonImage.enabled = true;
                startTime = false;
                timer = 0;
            }
        }
    }

    public void Init()
    {
        if (!initialized)
        {
            // Runs once per instance, so a later StartDialog does not hide a chat that is already
            // showing.
            gameObject.SetActive(false);
            leftSide.ActivateUI(false);
            rightSide.ActivateUI(false);
            dialogBackground.SetActive(false);
            initialized = true;
        }
    }

    public void StartDialog(string ChatID)
    {
        Init();

        gameObject.SetActive(true);
        buttonImage.enabled = true;
        index = 0;
        id = ChatID;
        conversation = PrefabMonoSingleton<GameManager>.Instance.dialogsLoader.LoadDialog(id);

        // Entry 0 is read without a bounds check and index moves to 1. A dialog with no entries
        // therefore cannot start.
        DialogData data = conversation.dialogs[index++];

        if (data != null)
        {
            UpdateChat(data);
        }
    }

    public void Next()
    {
        if (!startTime)
        {
            buttonImage.enabled = false;

            // Index equal to Count means every entry has been shown. With 3 entries, StartDialog
            // shows 0, two Next calls show 1 and 2, and the third Next closes the dialog.
            if (index == conversation.dialogs.Count)
            {
                if (Event_DialogWithIdCompleted != null)
                {
                    Event_DialogWithIdCompleted(id);
                }

                leftSide.ActivateUI(false);
                rightSide.ActivateUI(false);
                // The root object stays active here. Only the two sides and the background are
                // hidden.
                dialogBackground.SetActive(false);

                PrefabMonoSingleton<GameManager>.Instance.soundManager.StopFXSound();
            }
            else
            {
                startTime = true;
                DialogData data = conversation.dialogs[index++];
                UpdateChat(data);
            }

        }

    }

    void UpdateChat(DialogData data)
    {

        dialogBackground.SetActive(true);
        // Only one side is visible at a time, chosen by data.leftSide.
        leftSide.ActivateUI(data.leftSide);
        rightSide.ActivateUI(!data.leftSide);

        if (data.leftSide)
        {
            leftSide.UpdateChatUI(data.characterName, data.text, data.face);
        }
        else
        {
            rightSide.UpdateChatUI(data.characterName, data.text, data.face);
        }

        // Audio plays only when the entry has a clip and a sound manager exists. The clip flag
        // passed as true goes to PlayFXSound as given.
        if (data.audioPrefab.clip != null && PrefabMonoSingleton<GameManager>.Instance.soundManager != null)
        {

            PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(data.audioPrefab, true);
        }
    }
}
