/*
 * Momentum scrolling of its own transform between its start position and a limit offset from it. A
 * press that lands on no RayCastButton starts a drag. While dragging, DoScroll adds pointer
 * movement to Velocity. Dampen applies and decays Velocity every frame and clamps the position.
 * The Locked setter stops motion and mirrors the lock to RayCastManager.
 */
using UnityEngine;

public class ScrollController : MonoBehaviour
{
    public Vector3 Limit = new Vector3(-16, 0, 0);
    public float DistanceCoefficient = 0.0001f;

    [Range(0, 1f)]
    public float Dampening=0.8f;

    private Vector3 Velocity;
    private Vector3 LastPosition;

    private Vector3 defPos;

    private Transform target;
    private bool Scrolling;
    private RayCastManager rcm;

    private bool _locked;
    public bool Locked
    {
        get { return _locked; }
        set
        {
            _locked = value;
            Velocity = Vector3.zero;
            // Resetting LastPosition stops the next drag from jumping by the distance moved while
            // locked.
            LastPosition = Input.mousePosition;
            rcm.Locked = _locked;
            // Also cancels a pending AnimationComplete.
            CancelInvoke();
        }
    }

    void Start ()
    {
        rcm = GetComponent<RayCastManager>();
        Scrolling = false;
        LastPosition = Input.mousePosition;
        target = transform;
        defPos = target.position;
        // Turns the offset into an absolute bound: defPos (5,0,0) plus (-16,0,0) gives (-11,0,0).
        Limit = defPos + Limit;
    }

    public void NodeUnlocked(WeaponPointNode node)
    {
        Locked = true;
    }

    void Update()
    {
        if (Locked)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            if(rcm.GetButtonUnderPointer()==null)
            {
                LastPosition = Input.mousePosition;
                Scrolling = true;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            Scrolling = false;
        }
        Dampen();
        if (Scrolling)
            DoScroll();
    }

    void Dampen()
    {
        var position = target.position;
        position += Velocity;
        // Max then Min clamps each axis between Limit and defPos, which needs Limit no greater
        // than defPos on each axis.
        position = Vector3.Max(Limit, position);
        position = Vector3.Min(defPos, position);
        target.position = position;
        // Velocity loses 1% per frame, so the decay depends on frame rate.
        Velocity *= 0.99f;
        // Buttons ignore presses while the content still moves faster than 0.1 units per frame.
        rcm.Scrolling = Velocity.magnitude > 0.1f; 

    }

    void DoScroll()
    {
        // Example: a 50-pixel drag in one frame adds 0.05 units per frame of velocity.
        Velocity += (Input.mousePosition - LastPosition)*0.001f;
        LastPosition = Input.mousePosition;

    }
    public void AnimationActive(float seconds)
    {
        CancelInvoke();
        Locked = true;
        // Undoes the button lock set by the Locked setter, so buttons still respond while
        // scrolling is locked.
        rcm.Locked = false;
        Invoke("AnimationComplete",seconds);
    }

    void AnimationComplete()
    {
        Locked = false;
    }
}
