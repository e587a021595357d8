/*
 * Scene names as string constants: title, menu and loading scenes, the weapons room and shop,
 * three weapon-point scenes, challenges, a first tutorial part, and four areas of ten numbered
 * rounds each. The round constants follow one Area_Round_N pattern, so an area's Nth round is the
 * constant with that suffix.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneName
{
    /// <summary>
    /// Titles holds "Title Screen", and several values contain spaces. The constant's value, not
    /// its field name, is the scene string.
    /// </summary>
    public const string MainMenu = "Main Menu";
    public const string Titles = "Title Screen";
    public const string Loading = "Loading";

    public const string WeaponsRoom = "Weapons Room";
    public const string WeaponShop = "Weapon Shop";

    //Weapon Points
    public const string SlaughterHouse = "SlaughterHouse";
    public const string Battlelab = "Battlelab";
    public const string WeaponPoints = "WeaponPoints";

    public const string Challenges = "Challenges";

    // Tutorial Level List
    public const string TutorialPart1 = "Tutorial Part 1";

    // Lab Round List
    public const string Lab_Round_1 = "Lab_Round_1";
    /// <summary>
    /// Lab rounds run from 1 to 10 with no gaps. For lab, sewer and tower rounds the value is
    /// identical to the field name.
    /// </summary>
    public const string Lab_Round_2 = "Lab_Round_2";
    public const string Lab_Round_3 = "Lab_Round_3";
    public const string Lab_Round_4 = "Lab_Round_4";
    public const string Lab_Round_5 = "Lab_Round_5";
    public const string Lab_Round_6 = "Lab_Round_6";
    public const string Lab_Round_7 = "Lab_Round_7";
    public const string Lab_Round_8 = "Lab_Round_8";
    public const string Lab_Round_9 = "Lab_Round_9";
    public const string Lab_Round_10 = "Lab_Round_10";

    //Sewer Round List
    public const string Sewers_Round_1 = "Sewers_Round_1";
    public const string Sewers_Round_2 = "Sewers_Round_2";
    public const string Sewers_Round_3 = "Sewers_Round_3";
    public const string Sewers_Round_4 = "Sewers_Round_4";
    public const string Sewers_Round_5 = "Sewers_Round_5";
    public const string Sewers_Round_6 = "Sewers_Round_6";
    public const string Sewers_Round_7 = "Sewers_Round_7";
    public const string Sewers_Round_8 = "Sewers_Round_8";
    public const string Sewers_Round_9 = "Sewers_Round_9";
    public const string Sewers_Round_10 = "Sewers_Round_10";

    //GamesConvention Round List
    public const string GamesConvention_Round_1 = "GamesCon_Round_1";
    /// <summary>
    /// These values use the shorter GamesCon prefix, so a name assembled from the field spelling,
    /// such as GamesConvention_Round_3, equals no value here. The value for round 3 is
    /// GamesCon_Round_3.
    /// </summary>
    public const string GamesConvention_Round_2 = "GamesCon_Round_2";
    public const string GamesConvention_Round_3 = "GamesCon_Round_3";
    public const string GamesConvention_Round_4 = "GamesCon_Round_4";
    public const string GamesConvention_Round_5 = "GamesCon_Round_5";
    public const string GamesConvention_Round_6 = "GamesCon_Round_6";
    public const string GamesConvention_Round_7 = "GamesCon_Round_7";
    public const string GamesConvention_Round_8 = "GamesCon_Round_8";
    public const string GamesConvention_Round_9 = "GamesCon_Round_9";
    public const string GamesConvention_Round_10 = "GamesCon_Round_10";

    //Tower Round List
    public const string Tower_Round_1 = "Tower_Round_1";
    public const string Tower_Round_2 = "Tower_Round_2";
    public const string Tower_Round_3 = "Tower_Round_3";
    public const string Tower_Round_4 = "Tower_Round_4";
    public const string Tower_Round_5 = "Tower_Round_5";
    public const string Tower_Round_6 = "Tower_Round_6";
    public const string Tower_Round_7 = "Tower_Round_7";
    public const string Tower_Round_8 = "Tower_Round_8";
    public const string Tower_Round_9 = "Tower_Round_9";
    public const string Tower_Round_10 = "Tower_Round_10";
}
