/*
 * Animator for Asmund. It exposes the Attack trigger name and feeds move speed into the MoveSpeed
 * float.
 */
using UnityEngine;

public class AsmundAnimator : AnimatorBase {
    public const string Attack = "Attack";
    private const string _moveAnimator = "MoveSpeed";

    public Asmund _playerController;

    public GameObject attackFX;

    private void OnEnable() {
        Vector3 scale = transform.localScale;
        // Every enable starts this object flattened to zero height.
        scale.y = 0;
        transform.localScale = scale;
    }

    public void UpdateAnimator(float moveSpeed) {
        animator.SetFloat(_moveAnimator, moveSpeed);
    }
}
