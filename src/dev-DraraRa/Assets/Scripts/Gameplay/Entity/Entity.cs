/*
 * Abstract base for scene entities that offers an empty animation-event hook.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
	public virtual void OnAnimationTrigger(AnimationEvents aEvent){}
}
