using System;

// count enemies of one kind; a separator (or an empty Entity) ends a wave.
[Serializable]
public class EntityLevelData
{
    public EnemyBase Entity;
    public int count;
    public bool isSeparator;
}
