/*
 * Turns game and ad events, identified by the IS enum, into lowercase analytics label strings.
 * GetValue builds a table on first use that links each handled enum value to a parameterless
 * handler. It then records the value in lastAction and calls that handler. Each handler builds its
 * label from the enum name, from static fields, from the current scene or screen, or from values
 * in EventBuilder.extraParams. Some labels depend on an earlier call: a login or ad event stores
 * its label so that a later SUCCESS, FAIL, AD_SUCCESS or AD_FAILED can append a suffix and clear
 * it, and GEM_PURCHASE stores the pack id that the hard and soft purchase labels read later. All
 * state is static and shared by every caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdActions
{
	/// <summary>
	/// Handlers take no arguments; they read their inputs from lastAction, the static fields below
	/// or EventBuilder.extraParams.
	/// </summary>
	delegate string Action();
	/// <summary>
	/// Null until the first GetValue call builds it; enum values without an entry produce an empty
	/// label.
	/// </summary>
	static Dictionary<IS, Action> labels;
	/// <summary>
	/// DEFAULT is never given a handler, so lastAction holds it whenever the last requested value
	/// had no entry.
	/// </summary>
	public enum IS { DEFAULT,
		//Game Actions
		BATTLELAB,
		BATTLELAB_LOCKED,
		BEAST_POINTS_EARN,
		BEASTS,
		CHICKEN_ENERGY_SPEND,
		CHICKEN_PLUS,
		CONTACT_US,
		DAIL_DEAL,
		DAILY4_COMPLETE_EARN,
		DAILY_BONUS_HARD_EARN,
		DAILY_BONUS_SOFT_EARN,
		DOWNLOAD,
		ENEMY_KILL_SOFT_EARN,
		FACEBOOK_LIKE,
		FACEBOOK_LIKE_EARN,
		FACEBOOK_LOGOUT,
		FEEDBACK,
		FIGHT_BEAST_AMOUNT,
		FIGHT_WEAPON_AMOUNT,
		FREE_CURRENCY_REWARDED_EARN,
		FREE_CURRENCY_REWARDED_FAILED,
		FREE_CURRENCY_REWARDED_SUCCESS,
		FREE_CURRENCY_TIMED,
		FREE_CURRENCY_TIMED_EARN,
		GAME_CON,
		GAME_CON_LOCKED,
		GEMS_PLUS,
		GEMS_STARTER,
		GEMS_STARTER_HARD_EARN,
		GEMS_STARTER_HARD_PURCHASED,
		GOOGLE_PLAY_ACHIEVEMENTS,
		GOOGLE_PLAY_LOGOUT,
		HOME,
		LABS,
		MISSIONS,
		NO,
		OFFER_SLOT_1,
		OFFER_SLOT_2,
		OFFER_SLOT_3,
		OFFERS,
		PAGE_TURN,
		RANDOM,
		RATE_US,
		RETRY,
		SET_CONTROLS_LEFT,
		SET_CONTROLS_RIGHT,
		SEWERS,
		SEWERS_LOCKED,
		SLAUGHTERHOUSE,
		SLAUGHTERHOUSE_LOCKED,
		SLOT_UNEQUIP,
		SLOT_UNLOCK,
		START,
		STORY_ROUND_COMPLETE,
		STORY_ROUND_COMPLETE_EARN,
		TIME_OUT,
		TOWER,
		TOWER_LOCKED,
		TWITTER_FOLLOW,
		TWITTER_FOLLOW_EARN,
		WEAPON_BOX_FIRST_RECEIVED,
		WEAPON_BOX_LOCKED,
		WEAPON_BOX_RECEIVED,
		WEAPON_BOX_SPEND,
		WEAPON_SLOT_SPEND,
		WEAPON_STAMPED,
		WEAPONS_COLLECTION,
		WEAPONS_SHOP,
		YES,
		MISSION_SKIP_FAILED_REWARDED,
		MISSION_SKIP_SUCCESS_REWARDED,
		FREE_CURRENCY_REWARDED,
		NEXT_ROUND,
		ENERGY_RUN_OUT,
		BEAST_ACTIVATED,
		FART_ATTACK,
		FOOD_PICKUP,
		HEALTH_LEFT,
		HIGH_COMBO,
		BEAST_READY,
		VALIDATION_FAILED,
		FAIL,
		SUCCESS,
		FACEBOOK_LOGIN,
		GAME_CENTER_LOGIN,
		GOOGLE_PLAY_LOGIN,
		WEAPON_REROLL_REWARDED,
		DAILY_BONUS_REWARDED,
		CONTINUE_REWARDED,
		WEAPON_SLOT_UNLOCK_REWARDED,
		GAMECOMPLETE_BATTLELAB_INT_AD,
		GAMECOMPLETE_FORWARD_INT_AD,
		GAMECOMPLETE_HOME_INT_AD,
		GAMECOMPLETE_RETRY_INT_AD,
		GAMECOMPLETE_SLAUGHTERHOUSE_INT_AD,
		GAMEOVER_BATTLELAB_INT_AD,
		GAMEOVER_HOME_INT_AD,
		GAMEOVER_RETRY_INT_AD,
		GAMEOVER_SLAUGHTERHOUSE_INT_AD,
		TITLE_SCREEN_INT_AD,
		WEAPON_SELECT_FIGHT_INT_AD,
		MAIN_MENU_INT_AD,
		AD_SUCCESS,
		AD_FAILED,
		TITLE_SCREEN_CLICKED_INT_AD,
		MAIN_MENU_CLICKED_INT_AD,
		GAMEOVER_HOME_CLICKED_INT_AD,
		GAMEOVER_RETRY_CLICKED_INT_AD,
		GAMECOMPLETE_HOME_CLICKED_INT_AD,
		GAMECOMPLETE_FORWARD_CLICKED_INT_AD,
		GAMECOMPLETE_RETRY_CLICKED_INT_AD,
		WEAPON_SELECT_FIGHT_CLICKED_INT_AD,
		GAMEOVER_SLAUGHTERHOUSE_CLICKED_INT_AD,
		GAMEOVER_BATTLELAB_CLICKED_INT_AD,
		GAMECOMPLETE_SLAUGHTERHOUSE_CLICKED_INT_AD,
		GAMECOMPLETE_BATTLELAB_CLICKED_INT_AD,
		SKIP_MISSION,
		GEM_PURCHASE,
		GEM_PURCHASE_HARD,
		GEM_PURCHASE_SOFT,
		BEAST_EQUIP,
		BEAST_UNLOCK,
		BEAST_POINTS_SPEND,
		SLOT4,
		DAILY_COMPLETE,
		DAILY_DEAL_SPEND,
		DAILY_START,
		DAILY_RETRY,
		DAILY_HOME,
		GAMEPLAY_FIGHT,
		NO_INTERNET,
		OOPS,
		GAMEPLAY_RETRY,
		FIGHT_SLOT,
		FILTER,
		MISSION_COMPLETE,
		MISSION_SKIP,
		RARE_SPEND,
		LEGENDARY_SPEND,
		SLOT_EQUIP,
		WEAPON_UNLOCK,
		SELECT_ROUND,
		LEADERBOARD_ROUND,
		COMMON_SPEND,
		USED_WEAPON,
		OBROTRA_DAMAGED,
		BILLING
	}

	/// <summary>
	/// Keys looked up in EventBuilder.extraParams; every value read under these keys is cast to
	/// string, so a non-string value throws InvalidCastException.
	/// </summary>
	public const string cMissionRef = "mission-ref";
	public const string cPackID = "pack-id";
	public const string cDailyID = "daily-challenge-id";
	public const string cSlotNum = "selected-slot";
	public const string cWeaponName = "weapon-name";
	public const string cFilterName = "filter-name";
	public const string cBeastName = "beast-name";
	public const string cSceneName = "scene-name";
	public const string cEnemyName = "enemy-name";
	public const string cRoundNum = "round-num";
	/// <summary>
	/// Placeholder returned by StringfyEnum when lastAction is DEFAULT and by GetCurrentGameplay
	/// when the scene matches no known mode.
	/// </summary>
	public const string empty = "-";

	/// <summary>
	/// Set by GetValue just before a handler runs, so handlers shared by many enum values can label
	/// themselves from the value being processed.
	/// </summary>
	static IS lastAction;
	/// <summary>
	/// Label of the last login entry event, waiting for a SUCCESS or FAIL to complete it; it starts
	/// as null, which string concatenation treats as empty.
	/// </summary>
	static string lastActionString;
	/// <summary>
	/// Label of the last ad event, waiting for AD_SUCCESS or AD_FAILED to complete it.
	/// </summary>
	static string lastADString;
	/// <summary>
	/// Pack id from the last GEM_PURCHASE that carried a pack-id parameter; GEM_PURCHASE_HARD and
	/// GEM_PURCHASE_SOFT read it, and PurchaseEventComplete clears it.
	/// </summary>
	static string gemPackID;
	/// <summary>
	/// Written by GetDailyRef whenever a daily-challenge-id parameter is present and left as is
	/// when it is missing, so it holds the last id seen.
	/// </summary>
	public static string dailyRef;


	#region Public
	/// <summary>
	/// Runs once, from the first GetValue call. Dictionary.Add throws ArgumentException on a
	/// duplicate key, so each enum value may appear only once. Many values share StringfyEnum or
	/// GetADAction because those handlers take the label from lastAction, not from the handler
	/// itself.
	/// </summary>
	static void MapMethods()
	{
		labels = new Dictionary<IS, Action>();

		// Map methods to enums
		labels.Add(IS.BATTLELAB, new Action(StringfyEnum));
		labels.Add(IS.BATTLELAB_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.BEAST_POINTS_EARN, new Action(StringfyEnum));
		labels.Add(IS.BEASTS, new Action(StringfyEnum));
		labels.Add(IS.CHICKEN_ENERGY_SPEND, new Action(StringfyEnum));
		labels.Add(IS.CHICKEN_PLUS, new Action(StringfyEnum));
		labels.Add(IS.CONTACT_US, new Action(StringfyEnum));
		labels.Add(IS.DAIL_DEAL, new Action(StringfyEnum));
		labels.Add(IS.DAILY4_COMPLETE_EARN, new Action(StringfyEnum));
		labels.Add(IS.DAILY_BONUS_HARD_EARN, new Action(StringfyEnum));
		labels.Add(IS.DAILY_BONUS_SOFT_EARN, new Action(StringfyEnum));
		labels.Add(IS.DOWNLOAD, new Action(StringfyEnum));
		labels.Add(IS.ENEMY_KILL_SOFT_EARN, new Action(StringfyEnum));
		labels.Add(IS.FACEBOOK_LIKE, new Action(StringfyEnum));
		labels.Add(IS.FACEBOOK_LIKE_EARN, new Action(StringfyEnum));
		labels.Add(IS.FACEBOOK_LOGOUT, new Action(StringfyEnum));
		labels.Add(IS.FEEDBACK, new Action(StringfyEnum));
		labels.Add(IS.FIGHT_BEAST_AMOUNT, new Action(StringfyEnum));
		labels.Add(IS.FIGHT_WEAPON_AMOUNT, new Action(StringfyEnum));
		labels.Add(IS.FREE_CURRENCY_REWARDED_EARN, new Action(StringfyEnum));
		labels.Add(IS.FREE_CURRENCY_TIMED, new Action(StringfyEnum));
		labels.Add(IS.FREE_CURRENCY_TIMED_EARN, new Action(StringfyEnum));
		labels.Add(IS.GAME_CON, new Action(StringfyEnum));
		labels.Add(IS.GAME_CON_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.GEMS_PLUS, new Action(StringfyEnum));
		labels.Add(IS.GEMS_STARTER, new Action(StringfyEnum));
		labels.Add(IS.GEMS_STARTER_HARD_EARN, new Action(StringfyEnum));
		labels.Add(IS.GEMS_STARTER_HARD_PURCHASED, new Action(StringfyEnum));
		labels.Add(IS.GOOGLE_PLAY_ACHIEVEMENTS, new Action(StringfyEnum));
		labels.Add(IS.GOOGLE_PLAY_LOGOUT, new Action(StringfyEnum));
		labels.Add(IS.HOME, new Action(StringfyEnum));
		labels.Add(IS.LABS, new Action(StringfyEnum));
		labels.Add(IS.MISSIONS, new Action(StringfyEnum));
		labels.Add(IS.OFFER_SLOT_1, new Action(StringfyEnum));
		labels.Add(IS.OFFER_SLOT_2, new Action(StringfyEnum));
		labels.Add(IS.OFFER_SLOT_3, new Action(StringfyEnum));
		labels.Add(IS.OFFERS, new Action(StringfyEnum));
		labels.Add(IS.PAGE_TURN, new Action(StringfyEnum));
		labels.Add(IS.RANDOM, new Action(StringfyEnum));
		labels.Add(IS.RATE_US, new Action(StringfyEnum));
		labels.Add(IS.RETRY, new Action(StringfyEnum));
		labels.Add(IS.SET_CONTROLS_LEFT, new Action(StringfyEnum));
		labels.Add(IS.SET_CONTROLS_RIGHT, new Action(StringfyEnum));
		labels.Add(IS.SEWERS, new Action(StringfyEnum));
		labels.Add(IS.SEWERS_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.SLAUGHTERHOUSE, new Action(StringfyEnum));
		labels.Add(IS.SLAUGHTERHOUSE_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.SLOT_UNEQUIP, new Action(StringfyEnum));
		labels.Add(IS.SLOT_UNLOCK, new Action(StringfyEnum));
		labels.Add(IS.START, new Action(StringfyEnum));
		labels.Add(IS.STORY_ROUND_COMPLETE, new Action(StringfyEnum));
		labels.Add(IS.STORY_ROUND_COMPLETE_EARN, new Action(StringfyEnum));
		labels.Add(IS.TIME_OUT, new Action(StringfyEnum));
		labels.Add(IS.TOWER, new Action(StringfyEnum));
		labels.Add(IS.TOWER_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.TWITTER_FOLLOW, new Action(StringfyEnum));
		labels.Add(IS.TWITTER_FOLLOW_EARN, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_BOX_FIRST_RECEIVED, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_BOX_LOCKED, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_BOX_RECEIVED, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_BOX_SPEND, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_SLOT_SPEND, new Action(StringfyEnum));
		labels.Add(IS.WEAPON_STAMPED, new Action(StringfyEnum));
		labels.Add(IS.WEAPONS_COLLECTION, new Action(StringfyEnum));
		labels.Add(IS.WEAPONS_SHOP, new Action(StringfyEnum));
		labels.Add(IS.NO, new Action(StringfyEnum));
		labels.Add(IS.YES, new Action(StringfyEnum));
		labels.Add(IS.NEXT_ROUND, new Action(StringfyEnum));
		labels.Add(IS.BEAST_ACTIVATED, new Action(StringfyEnum));
		labels.Add(IS.FART_ATTACK, new Action(StringfyEnum));
		labels.Add(IS.FOOD_PICKUP, new Action(StringfyEnum));
		labels.Add(IS.HEALTH_LEFT, new Action(StringfyEnum));
		labels.Add(IS.HIGH_COMBO, new Action(StringfyEnum));
		labels.Add(IS.BEAST_READY, new Action(StringfyEnum));
		labels.Add(IS.ENERGY_RUN_OUT, new Action(StringfyEnum));
		labels.Add(IS.VALIDATION_FAILED, new Action(StringfyEnum));
		labels.Add(IS.FAIL, new Action(LastEventFail));
		labels.Add(IS.SUCCESS, new Action(LastEventSuccess));
		labels.Add(IS.FACEBOOK_LOGIN, new Action(SuccessOrFailEntryEvent));
		labels.Add(IS.GAME_CENTER_LOGIN, new Action(SuccessOrFailEntryEvent));
		labels.Add(IS.GOOGLE_PLAY_LOGIN, new Action(SuccessOrFailEntryEvent));
		labels.Add(IS.AD_FAILED, new Action(ADFailed));
		labels.Add(IS.AD_SUCCESS, new Action(ADSuccess));
		labels.Add(IS.GAMECOMPLETE_BATTLELAB_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_FORWARD_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_HOME_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_RETRY_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_SLAUGHTERHOUSE_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_BATTLELAB_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_HOME_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_RETRY_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_SLAUGHTERHOUSE_INT_AD, new Action(GetADAction));
		labels.Add(IS.TITLE_SCREEN_INT_AD, new Action(GetADAction));
		labels.Add(IS.MAIN_MENU_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_BATTLELAB_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_FORWARD_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_HOME_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_RETRY_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMECOMPLETE_SLAUGHTERHOUSE_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_BATTLELAB_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_HOME_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_RETRY_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.GAMEOVER_SLAUGHTERHOUSE_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.TITLE_SCREEN_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.MAIN_MENU_CLICKED_INT_AD, new Action(GetADAction));
		labels.Add(IS.WEAPON_REROLL_REWARDED, new Action(GetADAction));
		labels.Add(IS.DAILY_BONUS_REWARDED, new Action(GetADAction));
		labels.Add(IS.CONTINUE_REWARDED, new Action(GetADAction));
		labels.Add(IS.WEAPON_SLOT_UNLOCK_REWARDED, new Action(GetADAction));
		labels.Add(IS.SKIP_MISSION, new Action(GetADAction));
		labels.Add(IS.FREE_CURRENCY_REWARDED, new Action(GetADAction));
		labels.Add(IS.GEM_PURCHASE, new Action(GetPack));
		labels.Add(IS.GEM_PURCHASE_HARD, new Action(GetPackHard));
		labels.Add(IS.GEM_PURCHASE_SOFT, new Action(GetPackSoft));
		labels.Add(IS.DAILY_START, new Action(StartDaily));
		labels.Add(IS.DAILY_RETRY, new Action(RetryDaily));
		labels.Add(IS.DAILY_HOME, new Action(HomeDaily));
		labels.Add(IS.DAILY_COMPLETE, new Action(CompleteDaily));
		labels.Add(IS.DAILY_DEAL_SPEND, new Action(DailyDeal));
		labels.Add(IS.BEAST_EQUIP, new Action(BeastEquip));
		labels.Add(IS.BEAST_UNLOCK, new Action(BeastUnlock));
		labels.Add(IS.BEAST_POINTS_SPEND, new Action(BeastPointSpent));
		labels.Add(IS.SLOT4, new Action(BeastSlot4));
		labels.Add(IS.GAMEPLAY_FIGHT, new Action(GetCurrentFight));
		labels.Add(IS.NO_INTERNET, new Action(NoInternet));
		labels.Add(IS.OOPS, new Action(OopsError));
		labels.Add(IS.GAMEPLAY_RETRY, new Action(GetGameplayRetry));
		labels.Add(IS.FIGHT_SLOT, new Action(GetFightSlotWeapon));
		labels.Add(IS.FILTER, new Action(GetFilterUsed));
		labels.Add(IS.MISSION_COMPLETE, new Action(MissionComplete));
		labels.Add(IS.MISSION_SKIP, new Action(MissionSkip));
		labels.Add(IS.COMMON_SPEND, new Action(GetCommonWeapon));
		labels.Add(IS.RARE_SPEND, new Action(GetRareWeapon));
		labels.Add(IS.LEGENDARY_SPEND, new Action(GetLegendaryWeapon));
		labels.Add(IS.SLOT_EQUIP, new Action(GetSlotEquip));
		labels.Add(IS.WEAPON_UNLOCK, new Action(GetUnlockedWeapon));
		labels.Add(IS.LEADERBOARD_ROUND, new Action(GetLeaderboard));
		labels.Add(IS.SELECT_ROUND, new Action(GetSelectRound));
		labels.Add(IS.USED_WEAPON, new Action(GetWeaponUsed));
		labels.Add(IS.OBROTRA_DAMAGED, new Action(GetEnemyDamage));
		labels.Add(IS.BILLING, new Action(GetBillingErrorMessage));
	}

	/// <summary>
	/// lastAction must be set before the handler runs because shared handlers read it:
	/// GetValue(IS.TOWER_LOCKED) records TOWER_LOCKED, and StringfyEnum returns "tower_locked". A
	/// value with no entry, such as DEFAULT or WEAPON_SELECT_FIGHT_INT_AD, resets lastAction to
	/// DEFAULT and returns an empty string without calling any handler.
	/// </summary>
	public static string GetValue(IS action)
	{
		if(labels == null){ MapMethods(); }
		if(labels.ContainsKey(action))
		{
			lastAction = action;
			return labels[action]();
		}
		lastAction = IS.DEFAULT;
		return string.Empty;
	}

	// Used to clear gemsPackID if there was a successful purchase
	public static void PurchaseEventComplete()
	{
		// Until the next GEM_PURCHASE with a pack-id, the purchase labels then come out as
		// "gems_hard_purchased" and "gems_soft_purchased".
		gemPackID = string.Empty;
	}
	#endregion
	#region Private Utility methods
	/// <summary>
	/// Returns null when the parameter table is null, lacks the key or holds null for it, so each
	/// caller falls back to its default with a single null check.
	/// </summary>
	static object GetParamValue(string key)
	{
		if(EventBuilder.extraParams != null
		   && EventBuilder.extraParams.ContainsKey(key)
		   && EventBuilder.extraParams[key] != null)
			{ return EventBuilder.extraParams[key];}
		return null;
	}

	static string StringfyEnum()
	{
		// For example BEAST_READY gives "beast_ready"; "-" is returned only while lastAction is
		// DEFAULT.
		return lastAction != IS.DEFAULT ? lastAction.ToString().ToLower() : empty;
	}

	static bool FindInName(string name, string query)
	{
		// True when query occurs anywhere in name; name must not be null because IndexOf is called
		// on it.
		if(name.IndexOf(query) != -1){ return true; }
		return false;
	}

	static void hasSuccessOrFail(string actionStr)
	{
		// Holds the entry label until LastEventSuccess or LastEventFail consumes it.
		lastActionString = actionStr;
	}
	#endregion
	#region Events
	/// <summary>
	/// Appends "_success" to the stored entry label and clears it, so each entry completes once:
	/// FACEBOOK_LOGIN then SUCCESS gives "facebook_login_success", and a second SUCCESS gives just
	/// "_success".
	/// </summary>
	static string LastEventSuccess()
	{
		string success = "_success";
		string action = lastActionString + success;
		lastActionString = string.Empty;
		return action;
	}

	/// <summary>
	/// Same pairing as LastEventSuccess, with "_failed": GOOGLE_PLAY_LOGIN then FAIL gives
	/// "google_play_login_failed".
	/// </summary>
	static string LastEventFail()
	{
		string fail = "_failed";
		string action = lastActionString + fail;
		lastActionString = string.Empty;
		return action;
	}

	/// <summary>
	/// With mission-ref "m5" the label is "mission_m5_complete_earn"; without a mission-ref the
	/// empty fallback leaves "mission__complete_earn".
	/// </summary>
	static string MissionComplete()
	{
		string missionStr = "mission_";
		string completeStr = "_complete_earn";
		return missionStr + GetMissionRef() + completeStr;
	}

	/// <summary>
	/// Same shape as MissionComplete with the "_skip_rewarded" suffix, so a missing ref gives
	/// "mission__skip_rewarded".
	/// </summary>
	static string MissionSkip()
	{
		string missionStr = "mission_";
		string skipStr = "_skip_rewarded";
		return missionStr + GetMissionRef() + skipStr;
	}

	/// <summary>
	/// Appends the weapon-name value exactly as given, without lowercasing; with no parameter the
	/// label is just "slot_equip_".
	/// </summary>
	static string GetSlotEquip()
	{
		string equipStr = "slot_equip_";
		return equipStr+GetWeaponName();
	}

	static string GetUnlockedWeapon()
	{
		string weaponStr = "weapon_unlocked_";
		return weaponStr+GetWeaponName();
	}

	/// <summary>
	/// The common, rare and legendary spend labels differ only in their prefix, and each appends
	/// the raw weapon-name value.
	/// </summary>
	static string GetCommonWeapon()
	{
		string spendStr = "common_spend_";
		return spendStr+GetWeaponName();
	}

	static string GetRareWeapon()
	{
		string spendStr = "rare_spend_";
		return spendStr+GetWeaponName();
	}

	static string GetLegendaryWeapon()
	{
		string spendStr = "legendary_spend_";
		return spendStr+GetWeaponName();
	}

	/// <summary>
	/// With beast-name "fire_beast" this gives "equip_fire_beast".
	/// </summary>
	static string BeastEquip()
	{
		string equipStr = "equip_";
		return equipStr + GetBeastName();
	}

	static string GetWeaponUsed()
	{
		string used = "used_weapon_";
		return used + GetWeaponName();
	}

	static string BeastUnlock()
	{
		string beastStr = "beast_unlocked_";
		return beastStr + GetBeastName();
	}

	static string BeastPointSpent()
	{
		// The beast name sits between prefix and suffix: "fire_beast" gives
		// "beast_points_fire_beast_spend".
		string pointStr = "beast_points_";
		string spendStr = "_spend";
		return pointStr + GetBeastName() + spendStr;
	}

	static string BeastSlot4()
	{
		string slotStr = "fight_slot4_";
		return slotStr + GetBeastName();
	}

	/// <summary>
	/// The enemy-name parameter is appended as given, or nothing when absent.
	/// </summary>
	static string GetEnemyDamage()
	{
		string enemyStr = "obrotra_damaged_by_";
		return enemyStr + GetEnemyName();
	}

	/// <summary>
	/// Returns a fixed sentence, not an underscore label, and ignores all parameters.
	/// </summary>
	static string GetBillingErrorMessage()
	{
		string message = "Android billing not supported on device";
		return message;
	}

	/// <summary>
	/// GetDailyRef also updates the public dailyRef as a side effect, as it does in HomeDaily,
	/// StartDaily and CompleteDaily.
	/// </summary>
	static string RetryDaily()
	{
		string retryStr = "retry_";
		return retryStr + GetDailyRef();
	}

	static string HomeDaily()
	{
		string retryStr = "home_";
		return retryStr + GetDailyRef();
	}

	static string StartDaily()
	{
		string startStr = "daily_start_";
		return startStr + GetDailyRef();
	}

	static string CompleteDaily()
	{
		string completeStr = "daily123_complete_earn_";
		return completeStr + GetDailyRef();
	}

	/// <summary>
	/// Takes the weapon-name parameter, not the daily id, giving "daily_deal_&lt;weapon&gt;_spend".
	/// </summary>
	static string DailyDeal()
	{
		string dailyStr = "daily_deal_";
		string spendStr = "_spend";
		return dailyStr + GetWeaponName() + spendStr;
	}

	/// <summary>
	/// A story-round scene gives "fight_story"; an unrecognised scene gives "fight_-".
	/// </summary>
	static string GetCurrentFight()
	{
		string fightStr = "fight_";
		return fightStr + GetCurrentGameplay();
	}

	static string GetGameplayRetry()
	{
		string retryStr = "retry_";
		return retryStr + GetCurrentGameplay();
	}

	static string NoInternet()
	{
		// Followed by the lowercased name of ScreenNames.currentScreen, as is the oops label
		// below.
		string noInternetStr = "no_internet_error_";
		return noInternetStr + GetCurrentScreen();
	}

	static string OopsError()
	{
		string oopsStr = "oops_error_";
		return oopsStr + GetCurrentScreen();
	}
	#endregion
	#region Ad Events
	static string SuccessOrFailEntryEvent()
	{
		// Returns the enum label and also stores it for a following SUCCESS or FAIL; a second
		// login event before that replaces the stored label.
		string str = StringfyEnum();
		hasSuccessOrFail(str);
		return str;
	}

	static string GetADAction()
	{
		// Stores the label for the matching result event: TITLE_SCREEN_INT_AD then AD_SUCCESS
		// gives "title_screen_int_ad_ad_success".
		string adAction = StringfyEnum();
		lastADString = adAction;
		return adAction;
	}

	static string ADFailed()
	{
		// The stored label is cleared, so an AD_FAILED with nothing pending gives only
		// "_ad_failed"; ADSuccess behaves the same with "_ad_success".
		string ad = "_ad_failed";
		string action = lastADString + ad;
		lastADString = string.Empty;
		return action;
	}

	static string ADSuccess()
	{
		string ad = "_ad_success";
		string action = lastADString + ad;
		lastADString = string.Empty;
		return action;
	}
	#endregion
	#region Util
	static string GetCurrentScreen()
	{
		return ScreenNames.currentScreen.ToString().ToLower();
	}

	#region Gamplay retry and fight names
	static string GetCurrentGameplay()
	{
		// Scene names are lowercased and tested by substring. "round" is checked first, so a name
		// containing both "round" and "battlelab" counts as "story". "Slaughterhouse_2" gives
		// "slaughterhouse", and a null scene or no match gives "-". The two *Success locals hold
		// the same text as the search terms.
		string round = "round";
		string slaughterhouse = "slaughterhouse";
		string battlelab = "battlelab";
		string story = "story";
		string slaughterhouseSuccess = "slaughterhouse";
		string battlelabSuccess = "battlelab";
		if(LoadingManager.ActiveScene != null)
		{
			string scene = LoadingManager.ActiveScene.ToLower();
			if(scene != null)
			{
				if(FindInName(scene, round)){ return story; }
				else if(FindInName(scene, slaughterhouse)){ return slaughterhouseSuccess; }
				else if(FindInName(scene, battlelab)){ return battlelabSuccess; }
			}
		}
		return empty;
	}

	static string GetFightSlotWeapon()
	{
		// A missing slot or weapon leaves gaps, e.g. "fight_slot_" when neither parameter is
		// present.
		string slotStr = "fight_slot";
		// Fight_slot1_laserhands
		return slotStr + GetSlotFight() + "_" + GetWeaponName();
	}

	static string GetLeaderboard()
	{
		string leaderboard = "leaderboard_round_";
		// The default comes from AnalyticsHelper.GetRoundNumber on the active scene; a round-num
		// parameter, which must be a string, replaces it word for word.
		string round = AnalyticsHelper.GetRoundNumber(LoadingManager.ActiveScene).ToString();
		if(GetParamValue(cRoundNum) != null)
		{
			round = (string)GetParamValue(cRoundNum);
		}
		return leaderboard + round;
	}

	static string GetSelectRound()
	{
		string selectRound = "select_round_";
		// Unlike GetLeaderboard, the scene-name parameter replaces the scene name before
		// conversion, so the number always comes from AnalyticsHelper.GetRoundNumber.
		string round = LoadingManager.ActiveScene;
		if(GetParamValue(cSceneName) != null)
		{
			round = (string)GetParamValue(cSceneName);
		}
		return selectRound + AnalyticsHelper.GetRoundNumber(round);
	}
	#endregion
	// Gems_pack1_hard_purchased OR Gems_pack1_soft_purchased
	static string GetPackSoft()
	{
		// Depends on a preceding GEM_PURCHASE having stored gemPackID; a null or cleared id yields
		// "gems_soft_purchased".
		string gemsStr = "gems";
		string softStr = "_soft_purchased";
		return gemsStr + gemPackID + softStr;
	}
	// Gems_pack1_hard_purchased OR Gems_pack1_soft_purchased
	static string GetPackHard()
	{
		// Same dependency on gemPackID as GetPackSoft, with the "_hard_purchased" suffix.
		string gemsStr = "gems";
		string hardStr = "_hard_purchased";
		return gemsStr + gemPackID + hardStr;
	}

	// filter_used_moon
	static string GetFilterUsed()
	{
		string filter = "filter_used_";
		// Only this label lowercases its parameter: filter-name "Moon" gives "filter_used_moon",
		// and a missing name gives "filter_used_". GetFilterName never returns null, so ToLower is
		// always callable.
		return filter + GetFilterName().ToLower();
	}

	// gems_pack1
	static string GetPack()
	{
		string gemsStr = "gems";
		// With no pack-id the label is "gems0" and the stored gemPackID is left untouched; a
		// present id is both returned and remembered for the hard and soft purchase labels.
		string packBaseStr = "0";
		if(GetParamValue(cPackID) != null)
		{
			packBaseStr = (string)GetParamValue(cPackID);
			gemPackID = packBaseStr;
		}
		return gemsStr + packBaseStr;
	}

	// fire_beast
	static string GetBeastName()
	{
		// Returns the raw value, or an empty string when absent; the getters below follow the same
		// pattern.
		if(GetParamValue(cBeastName) != null)
		{
			return (string)GetParamValue(cBeastName);
		}
		return string.Empty;
	}

	static string GetDailyRef()
	{
		if(GetParamValue(cDailyID) != null)
		{
			// Unlike the other getters, this also writes the value to the public dailyRef.
			dailyRef = (string)GetParamValue(cDailyID);
			return dailyRef;
		}
		return string.Empty;
	}

	static string GetMissionRef()
	{
		if(GetParamValue(cMissionRef) != null)
		{
			return (string)GetParamValue(cMissionRef);
		}
		return string.Empty;
	}

	static string GetFilterName()
	{
		if(GetParamValue(cFilterName) != null)
		{
			return (string)GetParamValue(cFilterName);
		}
		return string.Empty;
	}

	static string GetWeaponName()
	{
		if(GetParamValue(cWeaponName) != null)
		{
			return (string)GetParamValue(cWeaponName);
		}
		return string.Empty;
	}

	static string GetSlotFight()
	{
		// The selected-slot value goes between "fight_slot" and "_" in GetFightSlotWeapon, so it
		// is inserted exactly as supplied.
		if(GetParamValue(cSlotNum) != null)
		{
			return (string)GetParamValue(cSlotNum);
		}
		return string.Empty;
	}

	static string GetEnemyName()
	{
		if(GetParamValue(cEnemyName) != null)
		{
			return (string)GetParamValue(cEnemyName);
		}
		return string.Empty;
	}
	#endregion
}
