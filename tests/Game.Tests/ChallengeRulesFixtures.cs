using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Daily challenges for ChallengeRulesTests, on top of EnemyFixtures.LoadChallenge (the "Challenges" scene).
public static class ChallengeRulesFixtures
{
    // Loads the challenge and presses Start; returns the enemies the challenge data spawned.
    public static List<EnemyBase> Start(DailyChallenge challenge, out ChallengeSceneManager gm)
    {
        // The scene is loaded under the challenge's type name.
        gm = EnemyFixtures.LoadChallenge(challenge.GetType().Name, challenge);
        // The enemies are taken before Start is pressed, so these are the ones spawned on load.
        List<EnemyBase> enemies = gm.SwarmManager.ActiveEntities.OfType<EnemyBase>().ToList();
        EnemyFixtures.StartChallenge();
        // A second passes after Start, and timers and drains start counting from it.
        EngineHost.Run(1f);
        return enemies;
    }

    // A breakable prop (crate or barrel) as the challenges spawn them.
    public static LevelItem Prop(string name)
    {
        GameObject go = EngineHost.CreatePrefab(name, typeof(Animator), typeof(BoxCollider2D));
        return go.AddComponent<LevelItem>();
    }

    // Waits for the end-of-challenge popup and returns its name.
    public static string Outcome(float seconds = 5f)
    {
        // If no popup opens within the time, this returns null.
        EngineHost.RunUntil(() => MenuFixtures.OpenPopupName() != null, seconds);
        return MenuFixtures.OpenPopupName();
    }
}
