/*
 * Animation state names for the wizard, held as constants on top of the animator base.
 */
using UnityEngine;

public class WizardAnimator : AnimatorBase
{
    public const string Idle = "Idle";
    public const string OMG = "OMG";
    public const string Walk = "Walk";
    public const string Fire = "Fire";
    public const string Dead = "Dead";
	public const string Frost = "Frost";
    public const string Defrost = "Defrost";
    public const string FireIdle = "Fire Idle";
    public const string StartTrigger = "Start";
}
