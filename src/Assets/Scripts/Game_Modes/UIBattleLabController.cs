/*
 * Empty behaviour that marks its object as an EventListener.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattleLabController : MonoBehaviour,EventListener
{
}
