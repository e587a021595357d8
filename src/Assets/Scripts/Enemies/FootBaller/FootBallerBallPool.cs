/*
 * Gives every ball the play bounds and launches them in turn, wrapping before use, so with 3 balls
 * the order is 0, 1, 2, 0.
 */
using UnityEngine;

public class FootBallerBallPool : MonoBehaviour
{
    public FootBallerBall[] balls;

    private int index;

    public void Init(Bounds playerBounds)
    {
        foreach (FootBallerBall ball in balls)
            ball.Init(playerBounds);
    }

    public void SetDirection(Vector3 direction)
    {
        if(index == balls.Length)
        {
            index = 0;
        }
        balls[index++].SetDirection(direction);
    }
}
