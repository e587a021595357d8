/*
 * In each LateUpdate, while following is on and a target is set, eases the camera's x toward the
 * target given to SetCameraToFollow. When limited, it clamps x so the visible width stays inside
 * the area's camera bounds; y is never changed. Min and Max give the orthographic view's world
 * corners, worked out from orthographicSize and aspect.
 */
using UnityEngine;

/// <summary>
/// Keeps its target in the middle of the screen (horizontally), inside the area's camera bounds when limited
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public bool limitCamera = true;
    public bool cameraFollowsThePlayer = true;
    public float followSpeed = 5f;

    private Transform target;
    private Camera cam;
    private Area area;

    //World corners of what the camera shows
    public Vector2 Min
    {
        get { return new Vector2(transform.position.x - HalfWidth, transform.position.y - cam.orthographicSize); }
    }

    public Vector2 Max
    {
        get { return new Vector2(transform.position.x + HalfWidth, transform.position.y + cam.orthographicSize); }
    }

    private float HalfWidth
    {
        get { return cam.orthographicSize * cam.aspect; }
    }

    void Awake()
    {
        cam = GetComponent<Camera>();
        area = FindObjectOfType<Area>();
    }

    void LateUpdate()
    {
        if (cameraFollowsThePlayer && target != null)
        {
            Vector3 position = transform.position;
            // The lerp factor is followSpeed times deltaTime. At 5 and 60 fps, the camera covers
            // about a twelfth of the remaining gap each frame.
            position.x = Mathf.Lerp(position.x, target.position.x, followSpeed * Time.deltaTime);

            if (limitCamera && area != null)
            {
                Bounds bounds = area.CameraBounds;
                // Example: bounds from 0 to 40 with a half width of 8 keep x between 8 and 32.
                position.x = Mathf.Clamp(position.x, bounds.min.x + HalfWidth, bounds.max.x - HalfWidth);
            }

            transform.position = position;
        }
    }

    public void SetCameraToFollow(Transform target)
    {
        this.target = target;
    }
}
