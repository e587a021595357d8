/// <summary>
/// String constants naming analytics-style events: four round-completion milestones, an ad view,
/// seven gem or pack purchases, tutorial completion and a weapon share. Being const, each value is
/// compiled into every caller.
/// </summary>
public class AppsFlyerEvents {
    /// <summary>
    /// The value for Level N names round 10 × N, so Level3Complete holds gamecomplete_round30.
    /// </summary>
    public const string Level1Complete = "gamecomplete_round10";
    public const string Level2Complete = "gamecomplete_round20";
    public const string Level3Complete = "gamecomplete_round30";
    public const string Level4Complete = "gamecomplete_round40";

    public const string WatchAd = "ad_watched";
    public const string MontlyIAP = "purchased_starter_pack";
    public const string PileIAP = "purchased_pile_of_gems";
    public const string PouchIAP = "purchased_pouch_of_gems";
    public const string BagIAP = "purchased_bag_of_gems";
    public const string BoxIAP = "purchased_box_of_gems";
    public const string ChestIAP = "purchased_chest_of_gems";
    public const string VaultIAP = "purchased_vault_of_gems";

    public const string TutorialComplete = "tutorial_complete";

    public const string WeaponShare = "share_weapon";
}
