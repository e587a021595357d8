/*
 * Moves Asmund like a player. Each update polls an AsmundInput created in Init and moves the
 * transform within the active area's player bounds at moveSpeed. It then passes the input's
 * animation speed to AsmundAnimator.
 */
using System;
using UnityEngine;

[Serializable]
public class AsmundMoveState : State {
    public AsmundInput Input {
        get { return _playerInput; }
    }

    private Asmund player;
    private AsmundInput _playerInput;
    public float moveSpeed = 5;

    public void Init(StateMachine fsm, Entity entity) {
        Init(fsm);

        player = entity as Asmund;
        _playerInput = new AsmundInput(player);
        // The input is given Asmund's StateMachine, which CreateStateMachine assigns before
        // calling this Init.
        Input.Init(player.StateMachine);
    }

    public override void DoBefore() {
    }

    public override void UpdateState(float deltaTime) {
        Input.UpdateMovement();
        Input.UpdateInput();

        AIHelper.PlayerMove(player.transform, Input.xAxis, Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);

        player.AsmundAnimator.UpdateAnimator(Input.AnimationMoveSpeed);
    }

    public override void DoAfter() {
    }
}
