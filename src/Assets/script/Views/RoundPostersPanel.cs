/*
 * Records the panel's anchored position at Start and snaps back to it whenever the component is
 * disabled. Awake runs before Start, so rectTransform is already set when Start reads it.
 */
using UnityEngine;

public class RoundPostersPanel : MonoBehaviour
{
    RectTransform rectTransform;
    Vector3 initialPosition;
       
    public float speed = 0.2f;

    void Awake()
    {
        rectTransform = transform as RectTransform;
    }

    void Start()
    {
        initialPosition = rectTransform.anchoredPosition;
    }

    void OnDisable()
    {
        rectTransform.anchoredPosition = initialPosition;
    }
}
