/*
 * Draws a weapon point node: window, beast and name sprites, a points label and a button that is
 * shown only when a point can be spent here. Init must run first, because it caches the animator,
 * node and label that the other methods use. An unlocked node starts in the animator's "Empty"
 * state, and OnUnlock plays the unlock animation. AwardPoint starts a fly-in of one point toward
 * the node and asks the collection renderer to run its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointNodeRenderer : MonoBehaviour
{
    WeaponPointNode WPNode;
    Text Label;
    public GameObject MainButton;
    public Animator animator;
    public SpriteRenderer Beast;
    public SpriteRenderer NameSprite;
    public SpriteRenderer WindowFullSprite;
    public SpriteRenderer WindowSmashedSprite;

    public void Init(WeaponPointsRenderData renderData, WeaponPointsNodeSpriteData nodeSpriteData)
    {
        animator = GetComponent<Animator>();
        WPNode = GetComponent<WeaponPointNode>();
        Label = GetComponentInChildren<Text>();
        WindowFullSprite.sprite = nodeSpriteData.WindowFull;
        WindowSmashedSprite.sprite = nodeSpriteData.WindowSmashed;
        this.Beast.sprite = renderData.BeastSprite;
        NameSprite.sprite = renderData.NameSprite;
        if (WPNode.UserData.Unlocked)
        {
            animator.SetTrigger("Empty");
        }
    }

    void OnInvalidate()
    {
        // The spend button shows only when the node is active and the player still has points.
        MainButton.SetActive(WPNode.IsActiveNode && WeaponPointsSystem.HasPoints);
        // Gives a label such as "2/3": points spent over the tier total.
        Label.text = string.Format("{0}/{1}", WPNode.UserData.Points, WPNode.GetTotalPoints());
    }

    public void OnUnlock()
    {
        animator.SetTrigger("Unlock");
    }

    public void AwardPoint()
    {
        // Turns the node's world position into screen space with the main camera, then moves it 25
        // left and 25 up, where the single point animates to.
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
        screenPoint.x -= 25f;
        screenPoint.y += 25f;
        WeaponPointsSystem.AnimateAwardTo(1, screenPoint);
        WPNode.Root.NodeCollectionRenderer.AnimationActive(1f);
    }
}
