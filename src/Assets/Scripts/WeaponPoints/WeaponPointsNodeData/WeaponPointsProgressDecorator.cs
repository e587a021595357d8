/*
 * Recolours every progress bar's dots by its target node's tier. A dot showing Type1Sprites[0]
 * gets Type1Sprites[tier] and any other dot gets Type2Sprites[tier], so the tier must index both
 * arrays.
 */
using UnityEngine;

public class WeaponPointsProgressDecorator : MonoBehaviour
{

    public Sprite[] Type1Sprites;
    public Sprite[] Type2Sprites;

    public void Init()
    {

        WeaponPointProgress[] progress = FindObjectsOfType< WeaponPointProgress >();

        foreach( WeaponPointProgress p in progress )
        {

            int tier = p.Target.ConfigData.Tier;

            // Dots are filled in the renderer's Awake, before this Init runs from the controller's
            // Start.
            WeaponPointConnectionRenderer[] Dots = p.gameObject.GetComponent< WeaponPointProgressRenderer >().Dots;
            foreach( WeaponPointConnectionRenderer dot in Dots )
            {

                dot.GetComponent< SpriteRenderer >().sprite = dot.GetComponent< SpriteRenderer >().sprite == Type1Sprites[ 0 ] ? Type1Sprites[ tier ] : Type2Sprites[ tier ];

            }

        }

    }

}
