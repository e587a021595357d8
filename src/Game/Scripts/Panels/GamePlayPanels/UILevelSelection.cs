/*
 * A GameplayPanel that implements EventListener and adds no members.
 */
using UnityEngine;

public class UILevelSelection : GameplayPanel, EventListener
{
}
