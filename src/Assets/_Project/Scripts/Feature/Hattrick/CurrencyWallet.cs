/*
 * At Start, records the wallet's placed position as its shown position, derives a hidden position
 * 200 units up in local space and moves the wallet there.
 */
using UnityEngine;

public class CurrencyWallet : MonoBehaviour
{
    public Vector3 showPos;
    public Vector3 hidePos;

    public Vector3 ShowPos
    {
        get { return showPos; }
    }

    public Vector3 HidePos
    {
        get { return hidePos; }
    }

    void Start()
    {
        showPos = transform.localPosition;
        hidePos = new Vector3(showPos.x, showPos.y + 200, showPos.z);
        transform.localPosition = hidePos;
    }
}
