/*
 * Tracks whether a pooled object is in use and keeps the GameObject's active state in step with
 * that flag. Init and Kill deactivate it, and Revive activates it.
 */
using UnityEngine;

public class PoolInstance : MonoBehaviour
{
    private bool _isAlive;

    public bool IsAlive
    {
        get
        {
            return _isAlive;
        }
    }

    public void Init()
    {
        Kill();
    }

    public void Kill()
    {
        _isAlive = false;
        gameObject.SetActive(false);
    }

    public void Revive()
    {
        _isAlive = true;
        gameObject.SetActive(true);
    }
}
