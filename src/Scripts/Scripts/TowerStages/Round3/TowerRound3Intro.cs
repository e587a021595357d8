/*
 * Runs the Round 3 start sequence. A hit forwarded from either intro point turns controls off,
 * plays the intro animation and removes both points from the swarm's active entities. When the
 * animation reports completion, the traps start, the button is hidden and the handler
 * unsubscribes, so a later completion does nothing here.
 */
using UnityEngine;

public class TowerRound3Intro : MonoBehaviour
{
    public TowerRound3IntroAnimator animatorIntro;
    public TowerRound3IntroButton leftPoint;
    public TowerRound3IntroButton rightPoint;

    public GameObject button;

    private TowerRound3 roundState;


    public void Init(GamePlayManager gameplayManager, TowerRound3 roundState)
    {
        this.roundState = roundState;

        animatorIntro.Init();
        animatorIntro.OnIntroComplete += OnAnimationIntroComplete;

        leftPoint.Init(this, gameplayManager.SwarmManager);
        rightPoint.Init(this, gameplayManager.SwarmManager);
    }

	public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier = 0f, CharacterID[] ModifierTarget = null)
    {
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
        animatorIntro.PlayIntro();
        leftPoint.Pressed();
        rightPoint.Pressed();
    }

    void OnAnimationIntroComplete()
    {
        roundState.ActivatTraps();
        button.SetActive(false);
        animatorIntro.OnIntroComplete -= OnAnimationIntroComplete;
    }

}
