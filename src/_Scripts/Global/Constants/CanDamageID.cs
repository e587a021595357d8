using UnityEngine;

public class CanDamageID
{
    public enum ID
    {
        Player,
        Enemy,
        Trap,
        Boss
    }

    public static ID Owner = 0;
}
