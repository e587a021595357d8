using UnityEngine;

public class MonoUtils : MonoBehaviour
{
    public static CountDownTimer timer;

    void Awake()
    {
        timer = this.transform.GetComponent<CountDownTimer>();
    }
}
