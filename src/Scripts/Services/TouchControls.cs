/*
 * Plain class that sorts touches into taps and horizontal swipes. The caller must call
 * TouchesUpdate every frame and set the tap area. Began resets the gesture start. Moved rules out
 * a tap on any movement, and rules out a swipe once vertical drift exceeds swipeComfortZone. On
 * Ended, a quick tap inside the tap rect fires TapCompleted; otherwise a qualifying swipe fires a
 * direction event, then SwipeCompleted.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControls
{
    public delegate void TouchDelegate();
    public event TouchDelegate LeftSwipe;
    public event TouchDelegate RightSwipe;
    public event TouchDelegate SwipeCompleted;
    public event TouchDelegate TapCompleted;

    public float swipeComfortZone = 200;
    public float minSwipeDist = 100;
    public float maxSwipeTime = 0.75f;
    public float maxTapTime = 1f;
    private float _startTime;
    private Vector2 _startPos;
    private bool _couldBeSwipe;
    private bool _couldBeTap;
    private Rect _tapRect;

    public void TouchesUpdate()
    {
        // All touches share one start state, so a second finger's Began restarts the gesture.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                _couldBeSwipe = true;
                _couldBeTap = true;
                _startPos = touch.position;
                _startTime = Time.time;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                if (Mathf.Abs(touch.position.y - _startPos.y) > swipeComfortZone)
                {
                    _couldBeSwipe = false;
                }
                // Any change in position, even one pixel, rules out a tap.
                if (_startPos != touch.position)
                {
                    _couldBeTap = false;
                }
            }
            if (touch.phase == TouchPhase.Ended)
            {
                if (_couldBeTap)
                {
                    float timeOfTravel = Time.time - _startTime;
                    // With the default empty Rect, no tap fires until SetTapArea is called.
                    if (timeOfTravel < maxTapTime && _tapRect.Contains(touch.position))
                    {
                        if (TapCompleted != null) // Raise the TouchEvent if its not null
                            TapCompleted();
                    }
                }
                else if (_couldBeSwipe)
                {
                    float timeOfTravel = Time.time - _startTime;
                    float distance = Vector2.Distance(_startPos, touch.position);
                    if (timeOfTravel < maxSwipeTime && distance > minSwipeDist)
                    {
                        // A rightward move raises LeftSwipe: starting at x 100 and ending at x 400
                        // within 0.75 seconds travels 300, which exceeds 100.
                        if (_startPos.x < touch.position.x)
                        {
                            if (LeftSwipe != null)
                                LeftSwipe();
                        }
                        else if (_startPos.x > touch.position.x)
                        {
                            if (RightSwipe != null)
                                RightSwipe();
                        }
                        // This fires even when x is unchanged: a straight 150-pixel vertical move
                        // is within the comfort zone and over minSwipeDist, so only SwipeCompleted
                        // is raised.
                        if (SwipeCompleted != null)
                            SwipeCompleted();
                    }
                }
            }
        }
    }

    public void SetTapArea(Rect rect)
    {
        _tapRect = rect;
    }
}
