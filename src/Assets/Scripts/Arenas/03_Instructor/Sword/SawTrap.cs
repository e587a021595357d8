/*
 * One saw lane. RevealTrack fades the track sprite in over half a second, and StartSaw sends the
 * blade from one end position to the other at its speed times the manager's factor, after a start
 * delay. isSawActive stays true from StartSaw until the blade has covered the full distance; the
 * manager polls it to know when a wave has ended. Movement holds while the game is paused or the
 * round is not in progress, and Pause freezes only the blade's animation.
 */
using UnityEngine;

using System.Collections;

public class SawTrap : MonoBehaviour
{
    public SpriteRenderer _sawTrackRenderer;
    public Animator _sawAnimator;
    public SpriteRenderer _sawSparksRenderer;
    public Transform _sawSparksTransform;
    public Transform _sawTransform;

    public Vector3 _sawLeftStartPosition = new Vector3(-30f, 0f, 0f);
    public Vector3 _sawRightStartPosition = new Vector3(30f, 0f, 0f);

    private bool _sawActive;
    private float _sparksDefaultRotationZ;
    private float _movementSpeedFactor = 1f;
    public bool isSawActive
    {
        get { return _sawActive; }
    }

    private void Start()
    {
        _sparksDefaultRotationZ = _sawSparksTransform.localRotation.eulerAngles.z;
    }

    public void RevealTrack()
    {
        // Alpha is zeroed before the object is shown so the track does not flash at full opacity.
        _sawTrackRenderer.color = new Color(1f, 1f, 1f, 0f);
        _sawTrackRenderer.gameObject.SetActive(true);
        StartCoroutine(FadeSprite(_sawTrackRenderer, 0, 1f, 0.5f));
    }

    public void StartSaw(SawTrapManager.SawTrapSawMovementData sawData, float movementSpeedFactor)
    {
        if (sawData.activate)
        {
            _movementSpeedFactor = movementSpeedFactor;
            Vector3 fromPosition = sawData._isStartingFromLeft ? _sawLeftStartPosition : _sawRightStartPosition;
            Vector3 toPosition = sawData._isStartingFromLeft ? _sawRightStartPosition : _sawLeftStartPosition;

            // The sparks go on the trailing side: starting from the left puts them at negative x
            // and negates their default tilt.
            _sawSparksTransform.localPosition = new Vector3(Mathf.Abs(_sawSparksTransform.localPosition.x) * (sawData._isStartingFromLeft ? -1 : 1), _sawSparksTransform.localPosition.y, _sawSparksTransform.localPosition.z);
            _sawSparksTransform.localRotation = Quaternion.Euler(0f, 0f, _sparksDefaultRotationZ * (sawData._isStartingFromLeft ? -1 : 1));

            _sawActive = true;

            _sawAnimator.enabled = true;

            StartCoroutine(MoveSawWithDelay(_sawTransform, fromPosition, toPosition, sawData._speed, sawData._startingDelay));
        }
    }

    public void Pause(bool paused)
    {
        _sawAnimator.enabled = !paused;
    }

    private IEnumerator MoveSawWithDelay(Transform sawTransform, Vector3 fromPosition, Vector3 toPosition, float speed, float startDelay)
    {
        // Squared lengths are compared on both sides, so no square roots are needed. The default
        // ends at -30 and 30 give 3600, which is reached once the blade has moved 60 units.
        float totalMagnitude = (toPosition - fromPosition).sqrMagnitude;
        sawTransform.localPosition = fromPosition;

        yield return new WaitForSeconds(startDelay);

        float currentDistanceCovered = 0f;
        Vector3 currentPos = fromPosition;
        Vector3 deltaVector = (toPosition - fromPosition).normalized * speed * _movementSpeedFactor;

        while (currentDistanceCovered < totalMagnitude)
        {
            // The blade waits here without moving while paused or outside GAME_STARTED, so it
            // resumes where it stopped.
            while (GamePlayManager.GameIsPaused || GamePlayManager.GameState != RoundState.GAME_STARTED)
            {
                yield return null;
            }
            
            currentPos += deltaVector * Time.deltaTime;
            currentDistanceCovered = (currentPos - fromPosition).sqrMagnitude;
            sawTransform.localPosition = currentPos;
            // Yielding an ordinary value waits one frame.
            yield return false;
        }

        _sawActive = false;
        _sawAnimator.enabled = false;
    }

    private IEnumerator FadeSprite(SpriteRenderer spriteRenderer, float alphaFrom, float alphaTo, float duration)
    {
        float timer = 0f;
        Color currentColour = spriteRenderer.color;
        currentColour.a = alphaFrom;
        spriteRenderer.color = currentColour;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            // Lerp clamps its factor at 1. The assignment after the loop makes the final alpha
            // exactly alphaTo.
            currentColour.a = Mathf.Lerp(alphaFrom, alphaTo, timer / duration);
            spriteRenderer.color = currentColour;        

            yield return false;
        }

        currentColour.a = alphaTo;
        spriteRenderer.color = currentColour;
    }
}
