/*
 * Teleports an enemy to the opposite side of the camera view in two timed phases. Entry hides its
 * UI, the listed sprites and the feet collider, plays the vanish clip and raises a static event
 * carrying the enemy. After 1.5 seconds the enemy jumps to the far side at a random height inside
 * the player bounds and plays the appear clip. After another 1.5 seconds it moves to ToState, and
 * DoAfter restores everything it hid and stamps the appear time.
 */
using System;
using UnityEngine;

[Serializable]
public class EvilDoctorTeleport : State
{
    private const float teleportDuration = 1.5f;

    public delegate void TeleportDelegate(EvilDoctorBrain evilDoctor);

    /// <summary>
    /// Static, so one subscription hears teleports from every instance of this state.
    /// </summary>
    public static event TeleportDelegate Event_DoctorTeleported;

    [HideInInspector]
    public float teleportAppearTime;

    public SpriteRenderer[] itemsToDisable;

    private EvilDoctorBrain evilDoctorBase;
    private float timer;
    private Vector3 enemyPosition;
    /// <summary>
    /// True during the vanish phase and false once the enemy has reappeared. IsTeleporting exposes
    /// it.
    /// </summary>
    private bool teleport;
    private float areaOffset = 3f;

    public bool IsTeleporting
    {
        get
        {
            return teleport;
        }
    }

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		evilDoctorBase = enemy as EvilDoctorBrain;
		ToState = toState;
	}

	public override void DoBefore()
	{
        evilDoctorBase.enemyUI.ActivateUI(false);
		evilDoctorBase.AnimatorBase.PlayAnimation(new string[1] { "Teleport" } );     
        teleport = true;
        evilDoctorBase.feetCollider.enabled = false;

        if (Event_DoctorTeleported != null)
            Event_DoctorTeleported(evilDoctorBase);

        foreach(SpriteRenderer rend in itemsToDisable)
        {
            rend.enabled = false;
        }
	}

	public override void UpdateState(float deltaTime)
	{
        // Advances by Time.deltaTime rather than by the deltaTime argument.
        timer += Time.deltaTime;
        if (teleport)
        {
            if (timer > teleportDuration)
            {
                enemyPosition = evilDoctorBase.transform.position;
                // Compares the position with the midpoint of the camera bounds. Example: bounds 0
                // to 20 put the midpoint at 10, so an enemy at x 14 reappears at x 3 and one at x
                // 6 reappears at x 17.
                if (enemyPosition.x > ((evilDoctorBase.gameplayManager.CameraManager.CameraFollow.Min.x + evilDoctorBase.gameplayManager.CameraManager.CameraFollow.Max.x) * 0.5f))
                {
                    float xLeft = evilDoctorBase.gameplayManager.CameraManager.CameraFollow.Min.x + areaOffset;
                    float y = UnityEngine.Random.Range(evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.min.y, evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.max.y);
                    Vector3 newPosition = new Vector3(xLeft, y, enemyPosition.z);
                    evilDoctorBase.transform.position = newPosition;
                }
                else
                {
                    float xRight = evilDoctorBase.gameplayManager.CameraManager.CameraFollow.Max.x - areaOffset;
                    float y = UnityEngine.Random.Range(evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.min.y, evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.max.y);
                    Vector3 newPosition = new Vector3(xRight, y, enemyPosition.z);
                    evilDoctorBase.transform.position = newPosition;
                }
                evilDoctorBase.AnimatorBase.PlayAnimation(new string[1] { "TeleportAppear" });
                teleport = false;
                // Reset so the appear phase gets its own full 1.5 seconds.
                timer = 0;
            }
        }
        else
        {
		    if (timer > teleportDuration)
		    {
                    ChangeState(ToState);
                }
			}
	}

    public override void DoAfter()
    {
        evilDoctorBase.enemyUI.ActivateUI(true);
        foreach (SpriteRenderer rend in itemsToDisable)
        {
            rend.enabled = true;
        }
        // DoBefore does not reset the timer, so clearing it here lets the next entry start its
        // vanish phase from zero.
        timer = 0f;
        evilDoctorBase.feetCollider.enabled = true;
        // Game time of the last completed teleport.
        teleportAppearTime = Time.time;
    }
}
