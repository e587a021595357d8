/*
 * Moves backSide to this object's world position every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScrollHandle : MonoBehaviour
{
    public Image backSide;

    void Update()
    {
        backSide.transform.position = transform.position;
    }

}
