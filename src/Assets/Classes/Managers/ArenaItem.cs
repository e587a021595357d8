/*
 * One enemy of the arena roster, with a flag to include it.
 */
using System;

[Serializable]
public class ArenaItem
{
    public EnemyBase enemy;
    public bool isIncludedOnTheArena;
}
