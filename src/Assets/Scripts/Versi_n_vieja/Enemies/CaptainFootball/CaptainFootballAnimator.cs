/*
 * Animation state names that the football boss states pass to AnimatorBase.PlayAnimation.
 */
using UnityEngine;

public class CaptainFootballAnimator : AnimatorBase
{
    public const string Bounce = "Bounce";
    public const string Idle = "Idle";
    public const string RollRight = "Roll Right";
    public const string RollLeft = "Roll Left";
    public const string Dead = "Dead";
}
