/*
 * Handles the last finale part. Activate points the camera at obrotra and shows the object.
 * StartAnimation opens the TOWER_ROUND_10_OUTRO_2 dialog, and only when that dialog completes is
 * the animator enabled so the animation runs. When it ends, the part waits delay seconds and
 * raises GAME_COMPLETED.
 */
using System.Collections;
using UnityEngine;

public class TowerRound10FinalePart3 : MonoBehaviour
{
    public float delay;
    public Transform obrotra;

    private Animator animator;
    private CameraFollow cameraFollow;

    public void Init(CameraFollow cameraFollow)
    {
        animator = GetComponent<Animator>();
        this.cameraFollow = cameraFollow;
        gameObject.SetActive(false);
        // The animator stays off so that showing the object in Activate does not start the
        // animation before the dialog ends.
        animator.enabled = false;

        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    private void OnDestroy()
    {
        // The event is static, so the handler must be removed or it would keep referring to this
        // object after it is destroyed.
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    public void Activate()
    {
        cameraFollow.SetCameraToFollow(obrotra);
        gameObject.SetActive(true);
    }

    public void StartAnimation()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_10_OUTRO_2");
    }

    void AnimationCompleted()
    {
        StartCoroutine(EndWithDelay(delay));
    }

    private IEnumerator EndWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }

    private void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        switch (id)
        {
            case "TOWER_ROUND_10_OUTRO_2":
                animator.enabled = true;
                break;
        }
    }
}
