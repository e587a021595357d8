/*
 * Turns on one fountain every delay seconds while activateFountains is set, either stepping
 * through the array in order or picking one at random. On start it sets the last fountain's
 * continuous flow from keepLastOneOn. Nothing here turns a fountain off again.
 */
using UnityEngine;

public class SewerFountainController : MonoBehaviour {
   
    public bool activateFountains = true;

    public float delay = 1.8f;

    float timer;

    public bool playInOrder;
    public bool keepLastOneOn;

    int index;

    public SewerFountain[] fountains;

	void Start ()
	{
		ToggleOnLastFountain (keepLastOneOn);
	}
	
	void Update ()
	{
		if (activateFountains) {
			timer += Time.deltaTime;
			if (timer > delay) {
				if (playInOrder) {
					PlayFountainsInOrder ();
					timer = 0;
				} else {
					PlayRandomFountain ();
					timer = 0;
				}
			}
		}
	}

	public void ToggleOnLastFountain (bool state)
	{
		// The array must hold at least one fountain.
		fountains [fountains.Length - 1].FlowOn (state);
	}

    void PlayRandomFountain ()
    {
        int randomNumber = Random.Range (0, fountains.Length);
		randomNumber = Random.Range (0, fountains.Length);

        fountains [randomNumber].ActivateFountain ();
    }

    void PlayFountainsInOrder ()
    {
        // The index wraps before use, so with three fountains the order is 0, 1, 2, 0 and so on.
        if (index == fountains.Length) {
            index = 0;
        }

        fountains [index++].ActivateFountain ();
    }
}
