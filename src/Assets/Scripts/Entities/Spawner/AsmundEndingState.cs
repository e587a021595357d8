/*
 * Drives the Asmund ghost toward the spot where the Player stood when this state began, fading it
 * as it nears and raising a transform event within half a unit; leaving the state hides the ghost
 * effects and resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class AsmundEndingState : State {
    public GameObject[] ghostFXs;

    private Asmund _player;
    public float ghostSpeed = 7f; // Speed of movement

    private Vector2 _targetPosition;

    public void Init(StateMachine fsm, Entity entity) {
        Init(fsm);

        _player = entity as Asmund;
    }

    public override void DoBefore() {
        _player.AsmundAnimator.UpdateAnimator(1f);

        // The target is captured once on entry, so the ghost heads for a fixed point even if the
        // player later moves.
        _targetPosition = UnityEngine.Object.FindObjectOfType<Player>().transform.position;
    }

    public override void UpdateState(float deltaTime) {
        // The ghost's own z is used for the target, so only the x/y gap counts.
        float distanceToPlayer = Vector3.Distance(_player.transform.position, new Vector3(_targetPosition.x, _targetPosition.y, _player.transform.position.z));

        int xMod = _targetPosition.x < _player.transform.position.x ? -1 : 1;
        _player.CheckForFlip(xMod);

        AIHelper.MoveTowards(_player.transform, _targetPosition, deltaTime, ghostSpeed);
        if (distanceToPlayer < 0.5f) {
            Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_ASMUND));
        } else if (distanceToPlayer <= 10) {
            // Fade equals distance over 10; for example, 5 units away gives 0.5, and beyond 10
            // units the fade is left unchanged.
            _player.FadeGhost(distanceToPlayer / 10);
        }
    }

    public override void DoAfter() {
        DisableGhost();
    }

    public void DisableGhost() {
        foreach (GameObject ghostFX in ghostFXs) {
            ghostFX.SetActive(false);
        }
        if (_player != null) {
            _player.isActive = false;
            _player.transform.position = Vector3.zero;
            _player.ghostSprite.enabled = false;
            _player.combat.BackToNormal();
            // Because the state switch happens here, calling DisableGhost directly also moves the
            // machine to AsmundMoveState.
            stateMachine.SetState<AsmundMoveState>();
            _player.combat.BackToNormal();
        }
    }
}
