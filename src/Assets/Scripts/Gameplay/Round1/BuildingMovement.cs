/*
 * Lifts the object by yPosition after Activate, stepping it each frame with AIHelper.MoveTowards
 * at moveSpeed. Within 0.1 of the target it stops and starts the TOWER_ROUND_1_INTRO dialog, once
 * per activation.
 */
using UnityEngine;

public class BuildingMovement : MonoBehaviour
{
    private bool isActive;
    private Vector3 targetPosition;

    public float moveSpeed = 5;
    public float yPosition = 10;

    void Update()
    {
        if (isActive)
        {
            float distance = AIHelper.GetDistance(transform.position, targetPosition);
            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(transform, targetPosition, Time.deltaTime, moveSpeed);
                return;
            }
            else
            {
                isActive = false;
                PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_1_INTRO");
            }
        }
    }

    public void Activate()
    {
        isActive = true;
        // The target is fixed when Activate is called. From y = 2 with yPosition 10, the object
        // climbs to y = 12 and keeps its x and z.
        targetPosition = new Vector3(transform.position.x, transform.position.y + yPosition, transform.position.z);
    }
}
