/*
 * Sends mouse presses to a RayCastButton under the pointer, found by a physics raycast from the
 * main camera. All input is skipped while Scrolling or Locked is set; ScrollController sets both.
 */
using UnityEngine;

public class RayCastManager : MonoBehaviour
{
    public bool Locked;

    public bool Scrolling;
    private Camera cam;

    void Start()
    {
        Scrolling = false;
        Locked = false;
        cam = Camera.main;
    }

    void Update()
    {
        if (Scrolling)
            return;

        if (Locked)
            return;

        // Press and release each raycast separately, so a release may land on a different button.
        if (Input.GetMouseButtonDown(0))
        {
            RayCastButton button = GetButtonUnderPointer();
            if (button != null)
            {
                button.ButtonDown();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            RayCastButton button = GetButtonUnderPointer();
            if (button != null)
            {
                button.ButtonUp();
            }
        }
    }

    public RayCastButton GetButtonUnderPointer()
    {
        var ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // Returns null when the hit collider carries no RayCastButton.
            return hit.collider.GetComponent<RayCastButton>();
        }
        return null;
    }
}
