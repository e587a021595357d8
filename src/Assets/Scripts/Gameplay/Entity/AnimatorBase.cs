using UnityEngine;

//Sits on an entity's rig, next to its Animator
public class AnimatorBase : MonoBehaviour
{
    protected Animator animator;
    protected Entity entity;

    public Animator Animator { get { return animator; } }

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        entity = GetComponentInParent<Entity>();
    }

    //Plays one of the given states, picked at random
    public void PlayAnimation(params string[] names)
    {
        animator.Play(names[Random.Range(0, names.Length)]);
    }

    public virtual void SetTrigger(string trigger)
    {
        animator.SetTrigger(trigger);
    }

    public void ResetTrigger(string trigger)
    {
        animator.ResetTrigger(trigger);
    }

    public void SetBool(string name, bool value)
    {
        animator.SetBool(name, value);
    }

    public void PauseAnimation(bool pause)
    {
        //An inactive form (the BEAST before its first transformation) has not woken up yet
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        animator.speed = pause ? 0f : 1f;
    }

    public void Flip()
    {
        Vector3 scale = transform.localScale;
        scale.x = -scale.x;
        transform.localScale = scale;
    }

    //Called by the animation events of the clips
    public void AnimationTrigger(AnimationEvents aEvent)
    {
        entity.OnAnimationTrigger(aEvent);
    }
}
