/*
 * Shows how much of the weapon collection is complete as a whole-number percentage.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class WeaponCollectionPoster : Poster
{
    public Text percentageText;

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);

        int totalWeapons = mainMenuManager.GameManager.weaponLoader.WeaponList.Count;
        List<string> unlockWeapons = mainMenuManager.GameManager.weaponLoader.GetUnLockedWeapons(true);

        // For example, 12 unlocked out of 36 gives 33.33, which F0 formats as "33", giving "33%\n
        // Completed".
        float percentage = (((float)unlockWeapons.Count)/((float)totalWeapons))*100f;         
        StringBuilder builder = new StringBuilder(percentage.ToString("F0"));
        builder.Append("%\n Completed");

        percentageText.text = builder.ToString();
    }
}
