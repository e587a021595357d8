/*
 * Runs a chicken's death. Entry removes the chicken from the swarm's active list, plays the dead
 * animation and, if enabled, spawns an Illumi carrying its golden flag. Updates then pass through
 * two timed phases that share startTime: a wait of enemyDeathDelay, then a blink of the same
 * length that toggles the body every blinkDelay seconds. After the blink the chicken is returned
 * to its saved position and its game object is deactivated.
 */
using UnityEngine;

[System.Serializable]
public class ChichenDeadState : State
{
    public bool spawnIllumi = true;
    public float blinkDelay = 0.1f;
    protected Chicken chicken;
    private float enemyDeathDelay = 1.5f;
    private bool doFlash;
    private bool isShowingBody;
    private float startTime;
    private float lastBlink;
    private Vector3 currentPosition;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        chicken = enemy as Chicken;
        ToState = toState;
    }

    public override void DoBefore()
    {
        if(chicken.gameplayManager.SwarmManager != null && chicken.gameplayManager.SwarmManager.ActiveEntities.Contains(chicken)) {
            chicken.gameplayManager.SwarmManager.ActiveEntities.Remove(chicken);
        }
        chicken.AnimatorBase.PlayAnimation("Dead");
        startTime = Time.time;
        if (spawnIllumi)
        {
            chicken.gameplayManager.Spawner.SpawnIllumi(chicken.transform.position, chicken.isGolden);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if (doFlash == false)
        {
            if (Time.time - startTime > enemyDeathDelay)
            {
                doFlash = true;
                lastBlink = Time.time;
                // startTime is reused to time the blink phase; with the 1.5 s delay and blinkDelay
                // 0.1, the chicken toggles about 15 times.
                startTime = Time.time;
                currentPosition = chicken.transform.position;

            }

        }
        else
        {
            if (Time.time - lastBlink > blinkDelay)
            {
                lastBlink = Time.time;
                Flashing();
            }
            if (Time.time - startTime > enemyDeathDelay)
            {
                ShowBody(false);
                chicken.gameObject.SetActive(false);
            }
        }
    }

    public override void DoAfter()
    {
        doFlash = false;
        isShowingBody = false;
    }

    private void Flashing()
    {
        ShowBody(!isShowingBody);
    }

    private void ShowBody(bool show)
    {
        // A true toggle moves the chicken to (100, 100), and a false one returns it to
        // currentPosition. Checking the old flag keeps repeated calls with the same value from
        // moving it.
        if (show == true && isShowingBody == false)
            chicken.transform.position = new Vector2(100, 100);
        else 
            if (show == false && isShowingBody == true)
            chicken.transform.position = currentPosition;

        isShowingBody = show;
    }
}
