/*
 * Moves the object between random points in the player area while it is active and the round runs
 * unpaused. It picks a new point each time it comes within 0.1 of the current one. Init caches the
 * bounds and picks the first point.
 */
using UnityEngine;

public class CycleTrapMovement : MonoBehaviour
{
    public float xOffset;
    public float yOffset;

    private bool isActive;
    private Vector3 targetPosition;
    private Bounds playerBounds;
    GamePlayManager gameplayManager;

    public float moveSpeed = 5;

    void Update()
    {
        if(GamePlayManager.GameIsPaused == false)
        {
            if (GamePlayManager.GameState == RoundState.GAME_STARTED)
            {
                if (isActive)
                {
                    float distance = AIHelper.GetDistance(transform.position, targetPosition);
                    if (distance > 0.1f)
                    {
                        AIHelper.MoveTowards(transform, targetPosition, Time.deltaTime, moveSpeed);
                    }
                    else
                    {
                        targetPosition = GetTargetPoint();
                    }
                }
            }
        }
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
        playerBounds = gameplayManager.ActiveArea.PlayerBounds;
        targetPosition = GetTargetPoint();
    }
    
    public void Activate(bool activate)
    {
        isActive = activate;

        // Activate snaps the object to the player's position whether it is turning on or off.
        transform.position = gameplayManager.PlayerManager.Player.transform.position;
    }

    Vector3 GetTargetPoint()
    {
        Vector3 randomPoint = Vector3.zero;

        // Points are redrawn until x lies in [min.x + xOffset, max.x - xOffset] and y lies in
        // [min.y + yOffset, max.y - yOffset]. With x bounds -10 to 10 and xOffset 2, only x from
        // -8 to 8 is kept. A failed y redraws both coordinates.
        do
        {
            do
            {
                randomPoint = AIHelper.GenerateNewPointInArea(playerBounds);
            }
            while (randomPoint.x < playerBounds.min.x + xOffset || randomPoint.x > playerBounds.max.x - xOffset);

        }
        while (randomPoint.y < playerBounds.min.y + yOffset || randomPoint.y > playerBounds.max.y - yOffset);

        return randomPoint;
    }
}
