/*
 * Plays the intro newspaper by firing the Play trigger on this Animator and on obrotraAnimator
 * together. This happens whenever any dialog completes, and also when the timer started by
 * ShowScreen runs out. When the timer runs out it first starts the next dialog in dialogIds.
 */
using UnityEngine;

public class TutorialIntroNewsPaper : MonoBehaviour {

    public string[] dialogIds;

    private int conversationIndex;
    private bool startTimer;
    private float timer;
    private float waitTime = 2f;

    private const string play = "Play";
    public Animator obrotraAnimator;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if(startTimer)
        {
            // Time.deltaTime adds up seconds, so the branch fires on the first frame at or past
            // waitTime (2s).
            timer += Time.deltaTime;
            if (timer >= waitTime)
            {
                TriggerDialog();
                NextAnimation();
                startTimer = false;
                // Reset so a later ShowScreen waits the full time again.
                timer = 0f;
            }
        }
    }

    private void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += NextAnimation;
    }

    private void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= NextAnimation;
    }

    private void ShowScreen()
    {
        startTimer = true;
    }

    /// <summary>
    /// Default id lets it match the dialog-completed event and be called directly. The id is
    /// ignored, so every completed dialog advances both animators.
    /// </summary>
    private void NextAnimation(string id = "")
    {
        animator.SetTrigger(play);
        obrotraAnimator.SetTrigger(play);
    }

    private void TriggerDialog()
    {
        // Past the last id, further calls start nothing.
        if(conversationIndex < dialogIds.Length)
            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(dialogIds[conversationIndex++]);
    }
}
