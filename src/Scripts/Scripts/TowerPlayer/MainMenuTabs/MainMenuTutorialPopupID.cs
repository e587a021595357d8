/*
 * Drives one tutorial popup: it sets the popup's text, shows or hides the image along with that
 * text, and plays one of eight named animator states. Awake caches the first Animator in the
 * children, including inactive ones, so PlayAnimation depends on Awake having run.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class MainMenuTutorialPopupID : MonoBehaviour
{
    /// <summary>
    /// These are the state names passed to Animator.Play, and each one must match a state in the
    /// animator controller.
    /// </summary>
    private const string smallCycle = "Small Cycle";
    private const string bigCycle = "Cycle";
    private const string smallPoster = "Small Poster";
    private const string bigPoster = "Big Poster";
    private const string longButton = "Long Button";
    private const string smallButton = "Small Button";
    private const string equipButton = "Equip Button";
    private const string mediumPoster = "Medium Poster";

    public TutorialOverlayBehavior.OverlayID ID;

    public enum AnimationTypes
    {
        BIG_CYCLE,
        BIG_POSTER,
        SMALL_POSTER,
        SMALL_BUTTON,
        SMALL_CYCLE,
        LONG_BUTTON,
        PURCHASE_BUTTON,
        MEDIUM_POSTER
    }

    public UI.Text textComponent;
    public UI.Image imageComponent;

    private Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>(true);
    }

    /// <summary>
    /// A non-empty text shows the image, provided a text component exists; otherwise the image is
    /// hidden. In both cases the popup's GameObject is activated.
    /// </summary>
    public void UpdateText(string text)
    {
        if (textComponent != null && !string.IsNullOrEmpty(text))
        {
            textComponent.text = text;
            imageComponent.gameObject.SetActive(true);
        }
        else
        {
            imageComponent.gameObject.SetActive(false);
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Jumps straight to the named state with Animator.Play rather than through triggers or
    /// transitions.
    /// </summary>
    public void PlayAnimation(AnimationTypes animationType)
    {
        switch (animationType)
        {
            case AnimationTypes.BIG_CYCLE:
                animator.Play(bigCycle);
                break;

            case AnimationTypes.SMALL_CYCLE:
                animator.Play(smallCycle);
                break;

            case AnimationTypes.BIG_POSTER:
                animator.Play(bigPoster);
                break;

            case AnimationTypes.SMALL_POSTER:
                animator.Play(smallPoster);
                break;

            case AnimationTypes.LONG_BUTTON:
                animator.Play(longButton);
                break;

            case AnimationTypes.SMALL_BUTTON:
                animator.Play(smallButton);
                break;

            case AnimationTypes.MEDIUM_POSTER:
                animator.Play(mediumPoster);
                break;

            // PURCHASE_BUTTON plays the "Equip Button" state; there is no separate purchase state
            // name.
            case AnimationTypes.PURCHASE_BUTTON:
                animator.Play(equipButton);
                break;
        }
    }
}
