/*
 * Creates grenadesCount grenades under a detached pool object and throws them in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class MasterChefGrenadePool : MonoBehaviour
{
    public int grenadesCount = 3;
    public MasterChefGrenade grenadePrefab;

    private List<MasterChefGrenade> grenades;
    private int index;

    public void Init(GamePlayManager gameplayManager)
    {
        grenades = new List<MasterChefGrenade>();
        transform.SetParent(null);
        SpawnGrenades(gameplayManager);
    }

    public void ThrowGrenade(Vector3 direction, Vector3 position, Vector3 ThrowerPosition)
    {
        // Increments, then wraps after use, so with 3 grenades the throws use 0, 1, 2, 0; Init
        // must run first, since the list is created there.
        grenades[index++].Throw(direction, position, ThrowerPosition);
        if (index == grenadesCount)
        {
            index = 0;
        }
    }

    private void SpawnGrenades(GamePlayManager gameplayManager)
    {
        for(int i = 0; i < grenadesCount; i ++)
        {
            var grenade = Instantiate(grenadePrefab);
            grenade.transform.SetParent(this.transform);
            grenade.Init(gameplayManager);
            grenades.Add(grenade);
        }
    }
}
