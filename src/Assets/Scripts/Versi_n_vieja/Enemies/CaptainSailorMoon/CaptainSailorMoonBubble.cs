/*
 * Bubble projectile: touching the player while no transformation is on traps the player in the
 * bubble state, sets BlowBubbleState.BubbleIsOn so the next attack is fast and deals double
 * damage, and hides the bubble.
 */
using UnityEngine;

public class CaptainAnimeBubble : MonoBehaviour
{
    private CaptainSailorMoon boss;

    public void Init(CaptainSailorMoon boss)
    {
        this.boss = boss;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if(!PlayerManager.IsTransformationOn)
            {
                Player player = other.GetComponent<Player>();
                if (player != null)
                {
                    player.EnterBubbleState();
                    boss.BlowBubbleState.BubbleIsOn = true;
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
