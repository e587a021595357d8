using System.Collections.Generic;

// The characters a weapon does bonus damage to (damageModifier).
public partial class WeaponItem
{
    public List<CharacterID> characterIDS = new List<CharacterID>();
}
