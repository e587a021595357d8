/*
 * Set of tentacles under one object that are placed at the player's position and activated
 * together. While active, the group subscribes to each tentacle's grab event. When one tentacle
 * grabs, the others retract and are unsubscribed. When the holding tentacle reports false, the
 * whole group is deactivated. PlayerIsGrabbed and TentaclesAreActive feed the manager's checks.
 */
using UnityEngine;

public class FinalBossTentacleGroup : MonoBehaviour
{
    private PlayerBase player;
    private FinalBossTentacle[] tentacles;
    private bool playerIsGrabbed;

    public bool PlayerIsGrabbed
    {
        get { return playerIsGrabbed; }
    }

    public bool TentaclesAreActive
    {
        get
        {
            return CheckIfTentaclesAreActive();
        }
    }

    public void Init(FinalBossTentacleManager manager, PlayerBase player, float duration, float attackDistance)
    {                
        this.player = player;
        // The true argument includes inactive children, so tentacles that are already hidden are
        // still found.
        tentacles = GetComponentsInChildren<FinalBossTentacle>(true);
        foreach (FinalBossTentacle tentacle in tentacles)
        {
            tentacle.Init(player, duration, attackDistance, manager);
        }
    }

    public void Activate()
    {
        // Moving the group carries its child tentacles onto the player before they appear.
        transform.position = player.transform.position;
        foreach (FinalBossTentacle tentacle in tentacles)
        {
            tentacle.OnPlayerGrab += Tentacle_OnPlayerGrab;
            tentacle.Activate(true);            
        }
    }

    public void DeActivate()
    {        
        foreach (FinalBossTentacle tentacle in tentacles)
        {
            tentacle.Activate(false);      
            // Pairs with the += in Activate, so repeated activations do not stack handlers.
            tentacle.OnPlayerGrab -= Tentacle_OnPlayerGrab;
        }
    }

    bool CheckIfTentaclesAreActive()
    {
        for (int i = 0; i < tentacles.Length; i++)
        {
            if (tentacles[i].gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    void Tentacle_OnPlayerGrab(bool isPlayerIsGrabbed)
    {
        playerIsGrabbed = isPlayerIsGrabbed;
        if (isPlayerIsGrabbed)
        {
            for (int i = 0; i < tentacles.Length; i++)
            {
                if (!tentacles[i].PlayerIsGrabbed)
                {
                    tentacles[i].Activate(false);
                    tentacles[i].OnPlayerGrab -= Tentacle_OnPlayerGrab;
                }
            }
        }
        else
        {
            DeActivate();
        }
    }
}
