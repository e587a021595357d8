/*
 * Serves as both the creeper's death state and its explosion damage source. Entry drops the
 * creeper from the swarm's active list, makes it invulnerable, hides its UI, spawns an Illumi and
 * plays the dead animation. The animation's ATTACK event triggers the blast and ATTACK_END calls
 * Kill. The update timer also calls Kill once duration passes, so either path ends the creeper.
 */
using UnityEngine;

[System.Serializable]
public class CreeperExplosion : State, ICanDamage
{

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float radius = 1f;
    public float _damageValue = 5f;
    private float duration = 0.4f;

    private CreeperBrain creeper;
    private float timer;

    #region ICanDamage implementation

    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public float DamageValue
    {
        get
        {
            return _damageValue;
        }
    }
    #endregion

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        creeper = enemy as CreeperBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        if(creeper.gameplayManager.SwarmManager.ActiveEntities.Contains(creeper)) {
            creeper.gameplayManager.SwarmManager.ActiveEntities.Remove(creeper);
        }
        timer = 0;

        creeper.IsInvulnerable = true;
        if (creeper.enemyUI != null)
        {
            creeper.enemyUI.ActivateUI(false);
        }
        creeper.gameplayManager.Spawner.SpawnIllumi(creeper.transform.position, false);
        creeper.AnimatorBase.PlayAnimation("Dead");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // Calls Kill after 0.4 s, whether or not ATTACK_END has fired.
        if (timer > duration)
        {
            creeper.Kill();            
        }

    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                Explode();
                break;
            case AnimationEvents.ATTACK_END:
                creeper.Kill();
                break;
        }
    }

    private void Explode()
    {
        // The blast centre sits 5 units above the creeper's position, so radius is measured from
        // that point.
        Vector3 useCenter = new Vector3(creeper.transform.position.x, creeper.transform.position.y + 5, creeper.transform.position.z);
        Collider2D[] col = Physics2D.OverlapCircleAll(useCenter, radius);

        // Each Player-tagged collider in the circle that has an IDamageable is hit with this
        // state's owner, damage value and type.
        foreach (Collider2D c in col)
        {
            if (c.tag == "Player")
            {
                IDamageable useObject = c.transform.GetComponent(typeof(IDamageable)) as IDamageable;
                if (useObject != null)
                {
                    useObject.OnHit(_ownerId, _damageValue, _damageType, 0f, null);
                }
            }
        }
    }
}
