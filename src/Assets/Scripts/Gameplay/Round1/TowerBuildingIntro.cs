/*
 * Starts the round-1 intro. Activate(true) fires the Play trigger on obrotraFlying and sets the
 * tower rising; Activate(false) hides this object instead.
 */
using UnityEngine;

public class TowerBuildingIntro : MonoBehaviour
{
    private const string play = "Play";

    public Animator obrotraFlying;

    public BuildingMovement tower;

    public void Activate(bool activate)
    {
        if(activate)
        {
            obrotraFlying.SetTrigger(play);
            tower.Activate();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
