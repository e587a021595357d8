using UnityEngine;

//Panels whose elements come in and go out with a SimpleObjectAnimator each
public interface IHaveSimpleAnimation
{
    SimpleObjectAnimator[] animationObjects { get; set; }

    void OnEntryAnimationComplete(GameObject objectRef);
    void OnExitAnimationComplete(GameObject objectRef);
    void PlayEntryAnimation();
    void PlayExitAnimation();
}
