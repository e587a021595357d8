/*
 * Barrel that drops in, shows as active or inactive, and drives the frost overlay as the player
 * passes through it. Entering an active barrel starts a defrost, and leaving any barrel starts the
 * frost again. The landing handler picks the active or inactive animation from the flag.
 * SwitchState changes the flag and the animation together.
 */
using UnityEngine;

public class WizardBarrel : MonoBehaviour
{
    private const string drop = "Drop";
    private const string active = "Active";
    private const string deactive = "Deactive";
    public float yoffset = 2;
    private bool isActivated;
	
	 private Animator animator;
	 private CaptainWizard wizard;
	 
	 public void Init(bool willBeActive, CaptainWizard Wizard)
	 {
        animator = GetComponent<Animator>();
		wizard = Wizard;
        gameObject.SetActive(true);
         isActivated = willBeActive;
         PlayAnimation(drop);
	 }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (isActivated)
            {
				// Entering an inactive barrel does nothing.
				wizard.inverableState.CameraFreeze.Defrost();
            }
        }      
    }

	 private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
			// Leaving restarts the frost whether or not the barrel is active.
			wizard.inverableState.CameraFreeze.Frost();
        }      
    }

    private void Animation_Event_Barrel_Landed()
    {
        if (isActivated)
        {
            PlayAnimation(active);
        }
        else
        {
            PlayAnimation(deactive);
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);
        isActivated = false;
    }

    public void SwitchState(bool willBeActive)
    {
        isActivated = willBeActive;

        if (isActivated)
        {
            PlayAnimation(active);
        }
        else
        {
            PlayAnimation(deactive);
        }
    }

    private void PlayAnimation(string animation)
    {
        // Guards against calls made before Init has fetched the animator.
        if (animator != null)
        {
            animator.Play(animation);
        }
    }

}
