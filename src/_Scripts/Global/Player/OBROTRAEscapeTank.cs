/*
 * Walks the player to targetPosition after the escape animation, then either opens the lab
 * tutorial or starts the round. Init must run first to supply the manager and the player. The
 * animation event Animation_Event_OBROTRA_Escaped starts the walk, and Update drives it each frame
 * until the player is within 0.1 units.
 */
using UnityEngine;

public class OBROTRAEscapeTank : MonoBehaviour, IAddGameplayManager
{
    public Vector2 targetPosition;

    private bool movePlayer;

    private Player player;
    private GamePlayManager gameplayManager;

    private void Update()
    {
        if (movePlayer)
        {
            float distance = AIHelper.GetDistance(player.transform.position, targetPosition);  

            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(player.transform, targetPosition, Time.deltaTime, player.moveState.moveSpeed);
            }
            else
            {
                // Cleared first so the arrival branch runs only once per walk.
                movePlayer = false;

                if (!gameplayManager.GameManager.tutorialLoader.TutorialData.hasShowedLabTutorial)
                {
                    gameplayManager.UIManager.gameplayPanel.gameObject.SetActive(true);
                    // The configured beast_bar is taken as a percentage of 95 and divided as a
                    // float, so 40 gives 0.40 × 95 = 38.
                    float beastHeight = ((float)gameplayManager.GameManager.amazonManager.configHandler.Configuration.beast_bar / 100) * 95;
                    gameplayManager.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(beastHeight);

                    gameplayManager.GameManager.views.popUpManager.LoadPopUp("Tutorial Defeat enemies Popup", string.Empty, string.Empty, null, null);
                    gameplayManager.UIManager.gameplayPanel.Activate(true);
                    player.AnimatorBase.PlayAnimation("Idle");
                }
                else
                {
                    Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
                }              
            }
        }
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
        this.player = gameplayManager.PlayerManager.Player as Player;
    }

    private void Animation_Event_OBROTRA_Escaped()
    {
        player.AnimatorBase.PlayAnimation("Move");
        movePlayer = true;
    }
}
