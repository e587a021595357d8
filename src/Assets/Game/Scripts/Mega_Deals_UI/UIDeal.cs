/*
 * Base for the deal cards that UIMegaDealsManager spawns. Init stores both managers and the id
 * that RemoveDeal matches on, and each subclass supplies its own Action.
 */
using UnityEngine;

public abstract class UIDeal : MonoBehaviour
{
    public UIMegaDealsManager.MegaDealsID dealID;

    protected MainMenuManager mainMenuManager;
    protected UIMegaDealsManager megadealManager;

    public virtual void Init(UIMegaDealsManager megadealManager, MainMenuManager mainMenuManager, UIMegaDealsManager.MegaDealsID id)
    {
        this.mainMenuManager = mainMenuManager;
        this.megadealManager = megadealManager;
        this.dealID = id;
    }

    public abstract void Action();
}
