/*
 * Initialises the left and right side damagers.
 */
using UnityEngine;

public class GridLasers : MonoBehaviour
{
    public GridSideDamager leftSide;
    public GridSideDamager rightSide;

    public void Init()
    {
        leftSide.Init();
        rightSide.Init();
    }
}
