/*
 * Owns a fixed pool of tentaclesToActivate tentacles, created once in Init and detached from the
 * manager's parent. ActivateTentacles scatters them at random points in the player bounds, trying
 * to keep them allowedDistance apart, then shows them. playerIsGrabbed is shared by all tentacles,
 * so only one holds the player at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class TentacleManager : MonoBehaviour
{
    public CaptainTentacle tentaclePrefab;
    public int tentaclesToActivate;
    public float allowedDistance = 8;

    public bool playerIsGrabbed;
    List<CaptainTentacle> tentacles;
    private Bounds playerBounds;

    public bool TentaclesAreActive
    {
        get
        {
            return AreTentaclesActive();
        }
    }

    public void Init(PlayerBase player, Bounds playerBounds)
    {
        tentacles = new List<CaptainTentacle>();
        this.playerBounds = playerBounds;
        SpawnTentacles(player);
        transform.SetParent(null);
    }

    public void ActivateTentacles()
    {
        SetPosition();
        // The pool holds exactly the tentaclesToActivate created in Init, so that count must not
        // grow afterwards.
        for (int i = 0; i < tentaclesToActivate; i++)
        {
            tentacles[i].Activate(true);
        }
    }

    private void SpawnTentacles(PlayerBase player)
    {
        for (int i = 0; i < tentaclesToActivate; i++)
        {
            CaptainTentacle tentacle = Instantiate(tentaclePrefab);
            tentacle.Init(player, this);
            tentacles.Add(tentacle);
        }
    }

    private void SetPosition()
    {
        for (int i = 0; i < tentaclesToActivate; i++)
        {
            float x = Random.Range(playerBounds.min.x, playerBounds.max.x);
            float y = Random.Range(playerBounds.min.y, playerBounds.max.y);
            tentacles[i].transform.position = new Vector2(x, y);
            // Each tentacle is compared against every other one, including later ones still at
            // their previous positions. Each clash rerolls up to 15 times, and the last roll is
            // kept even if it is still within allowedDistance.
            for (int j = 0; j < tentacles.Count; j++)
            {
                int depth = 0;
                while (j != i && AIHelper.GetDistance(tentacles[i].transform.position, tentacles[j].transform.position) < allowedDistance && depth < 15)
                {
                    x = Random.Range(playerBounds.min.x, playerBounds.max.x);
                    y = Random.Range(playerBounds.min.y, playerBounds.max.y);
                    tentacles[i].transform.position = new Vector2(x, y);
                    depth++;
                }
            }
        }
    }

    /// <summary>
    /// True while any tentacle object is active, including one waiting out its 1.2 second
    /// deactivation.
    /// </summary>
    private bool AreTentaclesActive()
    {
        for (int i = 0; i < tentacles.Count; i++)
        {
            if (tentacles[i].gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }
}
