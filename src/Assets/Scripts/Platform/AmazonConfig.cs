/*
 * Holds the tunable numbers the game reads: energy, weapon packs and tiers, daily bonuses,
 * rewards, mega deals, daily deals, in-app purchase packs and notifications. [Serializable] lets
 * Unity's serializer read and write these public fields.
 */
using System;

// The game's settings from the server (getConfig). The initial values are the ones the game runs on until the server's arrive.
[Serializable]
public class AmazonConfig
{
    public float version_code = 0f;

    public int energy_system_default_units = 10;
    /// <summary>
    /// In seconds, so 1800 is half an hour.
    /// </summary>
    public int energy_system_recharge_seconds = 1800;
    public int buy_energy_gems_cost = 10;

    public int weapon_pack_currency_purchase_cost = 1000;
    /// <summary>
    /// Percentages out of 100: 5 for gold cards, 25 for green.
    /// </summary>
    public int gold_weapon_win_percentage_per_card = 5;
    public int green_weapon_win_percentage_per_card = 25;

    /// <summary>
    /// Three tiers numbered 0 to 2, each double the last: 25, 50, 100.
    /// </summary>
    public int weapons_hc_tier_0 = 25;
    public int weapons_hc_tier_1 = 50;
    public int weapons_hc_tier_2 = 100;

    /// <summary>
    /// Award tiers are numbered 1 to 3, while the points tiers below run 0 to 3.
    /// </summary>
    public int weapons_points_award_tier_1 = 1;
    public int weapons_points_award_tier_2 = 2;
    public int weapons_points_award_tier_3 = 5;

    public int weapons_points_tier_0 = 1;
    public int weapons_points_tier_1 = 3;
    public int weapons_points_tier_2 = 5;
    public int weapons_points_tier_3 = 8;

    /// <summary>
    /// Four steps each, rising 100, 200, 300, 500 for sc and 1, 2, 3, 5 for hc.
    /// </summary>
    public int daily_bonus_sc_reward1 = 100;
    public int daily_bonus_sc_reward2 = 200;
    public int daily_bonus_sc_reward3 = 300;
    public int daily_bonus_sc_reward4 = 500;
    public int daily_bonus_hc_reward1 = 1;
    public int daily_bonus_hc_reward2 = 2;
    public int daily_bonus_hc_reward3 = 3;
    public int daily_bonus_hc_reward4 = 5;
    /// <summary>
    /// A percentage, so 10 means one in ten.
    /// </summary>
    public int hc_drop_rate_pct = 10;

    public int kill_reward = 5;
    public int chicken_reward = 10;
    public int round_complete_illumi_reward = 100;
    public int beast_bar = 100;

    public int unlock_Slot_Cost = 50;
    public int challenges_gem_reward = 10;
    public int skip_mission_rewarded = 3;
    public int free_currency_rewarded = 3;

    public int mega_deal_ad_reward = 50;
    public bool mega_deal_free_currency_isOn = true;
    public int mega_deal_free_currency_reward = 50;
    public int mega_deal_free_currency_frequency_hours = 4;
    public int mega_deal_facebook_reward = 100;
    public int mega_deal_twitter_reward = 100;
    /// <summary>
    /// Links and images start empty rather than null, so reading their length gives 0 instead of
    /// throwing.
    /// </summary>
    public string mega_deal_link_1 = string.Empty;
    public string mega_deal_link_2 = string.Empty;
    public string mega_deal_link_3 = string.Empty;
    public byte[] mega_deal_image_1 = new byte[0];
    public byte[] mega_deal_image_2 = new byte[0];
    public byte[] mega_deal_image_3 = new byte[0];

    /// <summary>
    /// An empty array, not null, until deals are set; each DailyDeal names its own day of the year.
    /// </summary>
    public DailyDeal[] daily_deals = new DailyDeal[0];
    /// <summary>
    /// An array, so several rounds can be listed; by default it holds only round 3.
    /// </summary>
    public int[] rate_us_round = { 3 };

    /// <summary>
    /// Six packs, each with gems, illumi, energy and a pct rising 0, 10, 20, 30, 40, 50; every pack
    /// keeps illumi at ten times its gems, e.g. 250 gems with 2500 illumi.
    /// </summary>
    public int iap_pack_1_gems = 50;
    public int iap_pack_1_illumi = 500;
    public int iap_pack_1_energy = 5;
    public int iap_pack_1_pct = 0;
    public int iap_pack_2_gems = 100;
    public int iap_pack_2_illumi = 1000;
    public int iap_pack_2_energy = 10;
    public int iap_pack_2_pct = 10;
    public int iap_pack_3_gems = 250;
    public int iap_pack_3_illumi = 2500;
    public int iap_pack_3_energy = 15;
    public int iap_pack_3_pct = 20;
    public int iap_pack_4_gems = 500;
    public int iap_pack_4_illumi = 5000;
    public int iap_pack_4_energy = 20;
    public int iap_pack_4_pct = 30;
    public int iap_pack_5_gems = 1000;
    public int iap_pack_5_illumi = 10000;
    public int iap_pack_5_energy = 25;
    public int iap_pack_5_pct = 40;
    public int iap_pack_6_gems = 2500;
    public int iap_pack_6_illumi = 25000;
    public int iap_pack_6_energy = 30;
    public int iap_pack_6_pct = 50;

    /// <summary>
    /// All three start off with empty messages; their trigger days rise 1, 3, 7.
    /// </summary>
    public bool notification1_enabled = false;
    public string notification1_message = string.Empty;
    public int notification1_trigger_days = 1;
    public bool notification2_enabled = false;
    public string notification2_message = string.Empty;
    public int notification2_trigger_days = 3;
    public bool notification3_enabled = false;
    public string notification3_message = string.Empty;
    public int notification3_trigger_days = 7;
}
