/*
 * Chains the three finale parts. The end of part1 activates the black screen; its full-black
 * moment activates part3, and its end starts part3's dialog.
 */
using UnityEngine;

public class TowerRound10FinalAnimation : MonoBehaviour
{
    public TowerRound10FinalePart1 part1;
    public BlackScreenAnimation part2; 
    public TowerRound10FinalePart3 part3;

    public void Init(CameraFollow cameraFollow)
    {
        part1.Init(part2.Activate);
        part2.Init(part3.StartAnimation);
        part3.Init(cameraFollow);

        part2.OnCompleteBlack += part3.Activate;
    }

    public void ActivatePart1(Vector3 position)
    {
        part1.Activate(position);
    }
}
