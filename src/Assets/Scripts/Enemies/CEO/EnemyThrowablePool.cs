/*
 * Owns the ThrowingWeapon objects found under it, gives them shared damage and hands them out in
 * turn, and can later destroy them together with itself.
 */
using UnityEngine;

public class EnemyThrowablePool : MonoBehaviour
{
    private ThrowingWeapon[] projectiles;
    private int index;

    public void InitProjectiles(GamePlayManager gameplayManager, int damage)
    {
        projectiles = GetComponentsInChildren<ThrowingWeapon>(true);
        // Detaching makes the pool a root object, so it no longer moves with its former parent and
        // is not destroyed along with it; DestroyPoolAndProjectiles does that cleanup.
        transform.SetParent(null);
        foreach (ThrowingWeapon projectile in projectiles)
        {
            projectile.Init(gameplayManager, damage);
        }
    }

    public ThrowingWeapon GetProjectile()
    {
        // Wraps before indexing, so with 3 projectiles the calls return 0, 1, 2, 0, 1 and so on.
        if (index == projectiles.Length)
        {
            index = 0;
        }

        return projectiles[index++];
    }

    public void DestroyPoolAndProjectiles()
    {
        for (int i = 0; i < projectiles.Length; i++)
        {
            // Unity compares destroyed objects as null, so projectiles already destroyed elsewhere
            // are skipped.
            if (projectiles[i] != null)
                Destroy(projectiles[i].gameObject);
        }

        if (this.gameObject != null)
            Destroy(this.gameObject);
    }
}
