/*
 * Merges two copies of a player's saved data, one stored on the device and one fetched online,
 * into a new AWSUser. The constructor runs the whole merge, so GetMergedUserData only returns the
 * finished result. Each helper fills one area of the merged user by one of a few rules: flags are
 * combined with OR, balances come from whichever copy has the newer updated_at, lists are joined
 * without repeating matching entries, and spend and ad counts are summed. Facebook data is added
 * only when the manager reports a login, and updated_at is stamped last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UserDataMerger {

    AWSUser onlineUser;
    AWSUser localUser;
    AWSUser mergedUser;

    FacebookManager facebookManager;

    public UserDataMerger(AWSUser localUser, AWSUser onlineUser, FacebookManager facebookManager) {
        this.facebookManager = facebookManager;
        this.localUser = localUser;
        this.onlineUser = onlineUser;

        // MergeData runs here so the merged result is ready as soon as the object exists.
        MergeData();
    }
    public AWSUser GetMergedUserData() {
        return mergedUser;
    }

    void MergeData() {
        mergedUser = new AWSUser();

        SetSocialMediaLikes();
        SetDevices();
        
        SoftCurrency();
        HardCurrency();
        WeaponPoints();
        WeaponsUnlocked();
        SetUnlockedSlot();
        LevelsCompleted();
        PurchasesTotalSpend();
        Missions();
        Beasts();
        AdsWatched();
        Scores();
        TotalSessions();
        HCPurchases();
        DailyDealList();
        InstallDate();
        Various();
        Tutorial();
        // Facebook fields stay at their defaults when the player is not logged in.
        if(facebookManager.IsLoggedIn){
            FacebookDetails(facebookManager.FacebookUser, facebookManager.FacebookFriends);
        }
        // Stamped after all helpers have run; the helpers compare only the two inputs' timestamps,
        // never this one.
        mergedUser.updated_at = DateTime.UtcNow;
    }

    void Various(){
        // Language and version come from the running device, not from either saved copy.
        mergedUser.language = Application.systemLanguage.ToString();
        mergedUser.installed_version = Application.version;

        //We want the OLDEST install date.
        if(localUser.installDate < onlineUser.installDate){
			mergedUser.installDate = localUser.installDate;
		}else{
			mergedUser.installDate = onlineUser.installDate;
		}
    }

    void Tutorial() {
        // Flags are merged only when both copies have tutorial progress; otherwise the merged user
        // keeps its default tutorial state. Each flag becomes true if either copy has it set, and
        // none is cleared here.
        if(localUser.tutorialProgress != null && onlineUser.tutorialProgress != null) {
            if(localUser.tutorialProgress.enemiesHasFirstTimeCharged || onlineUser.tutorialProgress.enemiesHasFirstTimeCharged) {
                mergedUser.tutorialProgress.enemiesHasFirstTimeCharged = true;
            }

            if(localUser.tutorialProgress.hasGivenFreeWeaponBox || onlineUser.tutorialProgress.hasGivenFreeWeaponBox) {
                mergedUser.tutorialProgress.hasGivenFreeWeaponBox = true;
            }

            if(localUser.tutorialProgress.hasShowedLabTutorial || onlineUser.tutorialProgress.hasShowedLabTutorial) {
                mergedUser.tutorialProgress.hasShowedLabTutorial = true;
            }

            if(localUser.tutorialProgress.hasShowedMainMenuTutorialPart1 || onlineUser.tutorialProgress.hasShowedMainMenuTutorialPart1) {
                mergedUser.tutorialProgress.hasShowedMainMenuTutorialPart1 = true;
            }

            if(localUser.tutorialProgress.hasShowedMainMenuTutorialPart2 || onlineUser.tutorialProgress.hasShowedMainMenuTutorialPart2) {
                mergedUser.tutorialProgress.hasShowedMainMenuTutorialPart2 = true;
            }

            if(localUser.tutorialProgress.hasShowedPart1Tutorial || onlineUser.tutorialProgress.hasShowedPart1Tutorial) {
                mergedUser.tutorialProgress.hasShowedPart1Tutorial = true;
            }

            if(localUser.tutorialProgress.hasShowedutorialRoundTwo || onlineUser.tutorialProgress.hasShowedutorialRoundTwo) {
                mergedUser.tutorialProgress.hasShowedutorialRoundTwo = true;
            }
        }

    }

    void InstallDate(){
		//We want the OLDEST install date.
		if(localUser.installDate < onlineUser.installDate){
			mergedUser.installDate = localUser.installDate;
		}else{
			mergedUser.installDate = onlineUser.installDate;
		}
	}

    void FacebookDetails(FacebookUser facebookUser, List<FacebookFriendData> friends) {
        

        // The Facebook id and profile are taken from the current login, not from either saved
        // copy.
        if(facebookUser != null) {
            mergedUser.facebook_id = facebookUser.Id;
            mergedUser.facebook = new AWSFacebook(facebookUser);
        }

        if(friends == null || friends.Count <= 0)
            return;

        // Friend ids are appended once each; an id already in the merged list is skipped.
        foreach(FacebookFriendData fd in friends) {
            if(!mergedUser.facebook_friends.Contains(fd.Id)) {
                mergedUser.facebook_friends.Add(fd.Id);
            }
        }
        
    }

    void DailyDealList(){
		mergedUser.dailyDeals = localUser.dailyDeals;

		foreach(AWSDailyDeal daily in onlineUser.dailyDeals){
			AWSDailyDeal onlineDeal = daily;

			// Find returns the first local deal for the same weapon, so an online deal is added
			// when no such deal exists or when that first match has a different timeStamp.
			// Identical deals are kept once. Example: local weapon 3 at T1 and online weapon 3 at
			// T2 leave both deals in the list.
			AWSDailyDeal existing = mergedUser.dailyDeals.Find(item => onlineDeal.weaponID == item.weaponID);	//Find a matching deal in the other device
			if(existing == null){
				mergedUser.dailyDeals.Add(onlineDeal);
			}else{
				if(existing.timeStamp != onlineDeal.timeStamp ){
					mergedUser.dailyDeals.Add(onlineDeal);
				}
			}
		}

	}

	void HCPurchases(){
		mergedUser.hcPurchases = localUser.hcPurchases;

		foreach(AWSHCPurchases purchase in onlineUser.hcPurchases){
			AWSHCPurchases onlinePurchase = purchase;

			// Same rule as daily deals, keyed by purchaseID and told apart by dateOfPurchase.
			AWSHCPurchases existing = mergedUser.hcPurchases.Find(item => onlinePurchase.purchaseID == item.purchaseID);	//Find a matching purchase in the other device
			if(existing == null){
				mergedUser.hcPurchases.Add(onlinePurchase);
			}else{
				if(existing.dateOfPurchase != onlinePurchase.dateOfPurchase ){
					mergedUser.hcPurchases.Add(onlinePurchase);
				}
			}
		}

        // Hard currency spend follows the newer copy; on equal timestamps the online value wins,
        // since only a strictly newer local copy is chosen.
        if (localUser.updated_at > onlineUser.updated_at) {
            mergedUser.hardCurrencySpend = localUser.hardCurrencySpend;
        } else {
            mergedUser.hardCurrencySpend = onlineUser.hardCurrencySpend;
        }
	}

    void SetSocialMediaLikes() {
        // Either copy having liked is enough to mark the merged user as liked.
        if(onlineUser.facebookLiked || localUser.facebookLiked) {
            mergedUser.facebookLiked = true;
        }

        if(onlineUser.twitterLiked || localUser.twitterLiked) {
            mergedUser.twitterLiked = true;
        }
    }

    void SetDevices() {
        mergedUser.devices = localUser.devices;
        foreach(AWSDevices device in onlineUser.devices) {
            AWSDevices onlineDevice = device;
            // Devices are joined by id; when both lists hold an id, the local entry is kept and
            // the online one dropped.
            AWSDevices existingDevice = mergedUser.devices.Find(item => onlineDevice.id == item.id);        //Find a matching device in the other device list
            if(existingDevice == null) {                                                                    // Add previous online devices that are missing
                mergedUser.devices.Add(onlineDevice);
            }
        }

    }

    void SetUnlockedSlot() {
        if(onlineUser.slotUnlocked || localUser.slotUnlocked) {
            mergedUser.slotUnlocked = true;
        }
    }

    void TotalSessions() {
        // The session count comes from whichever copy was updated later, not from a sum of both.
        if (localUser.updated_at > onlineUser.updated_at) {
            mergedUser.sessions = localUser.sessions;
        } else {
            mergedUser.sessions = onlineUser.sessions;
        }
    }

    void WeaponPoints() {
        if (localUser.updated_at > onlineUser.updated_at) {
            mergedUser.weaponPoints = localUser.weaponPoints;
        } else {
            mergedUser.weaponPoints = onlineUser.weaponPoints;
        }
    }

    void SoftCurrency() {
        // The balance is taken whole from the newer copy and never added across copies; ties go to
        // the online copy.
        if (localUser.updated_at > onlineUser.updated_at) {
            mergedUser.soft_currency = localUser.soft_currency;
        } else {
            mergedUser.soft_currency = onlineUser.soft_currency;
        }
    }

    void HardCurrency() {
        if (localUser.updated_at > onlineUser.updated_at) {
            mergedUser.hard_currency = localUser.hard_currency;
        } else {
            mergedUser.hard_currency = onlineUser.hard_currency;
        }
    }

    void WeaponsUnlocked() {
        // Online weapons are copied first, duplicates included, then local weapons not yet present
        // are appended, so the result keeps online order followed by local-only weapons.
        foreach(string weapon in onlineUser.weapons_unlocked) {
            mergedUser.weapons_unlocked.Add(weapon);
        }
        foreach(string weapon in localUser.weapons_unlocked) {                                  // Add all the local data that isn't already in the online data
            if(!mergedUser.weapons_unlocked.Contains(weapon)) {                                 // To avoid local overwriting online data
                mergedUser.weapons_unlocked.Add(weapon);
            }
        }
    }

    void LevelsCompleted() {

        foreach(string level in onlineUser.levels_completed) {
            mergedUser.levels_completed.Add(level);
        }
        foreach(string level in localUser.levels_completed) {                                  // Add all the local data that isn't already in the online data
            if(!mergedUser.levels_completed.Contains(level)) {                                 // To avoid local overwriting online data
                mergedUser.levels_completed.Add(level);
            }
        }
        
        // level_reached is the last entry of the merged list, so a local-only level becomes the
        // reached level. Example: online [a, b] and local [a, c] give [a, b, c] and level_reached
        // c; with no levels it takes the default value.
        mergedUser.level_reached = mergedUser.levels_completed.LastOrDefault();

    }

    void PurchasesTotalSpend() {
        // Spending is summed across copies and the total picks the tag. Example: 3 + 4 = 7 falls
        // in the Dolphins band (above 5, up to 20); a total of 0 or below gives Non purchasers.
        mergedUser.purchases_total_spent = onlineUser.purchases_total_spent + localUser.purchases_total_spent;

        if(mergedUser.purchases_total_spent > 20) {
            mergedUser.user_tag = "Whales";
        }
        else if(mergedUser.purchases_total_spent > 5 &&  mergedUser.purchases_total_spent <= 20) {
            mergedUser.user_tag = "Dolphins";
        }
        else if(mergedUser.purchases_total_spent > 0 && mergedUser.purchases_total_spent <= 5) {
            mergedUser.user_tag = "Minnows";
        }
        else {
            mergedUser.user_tag = "Non purchasers";
        }
    }

    void AdsWatched() {
        // The plain ad count is summed, while the per-video list is merged below.
        mergedUser.ads_watched = onlineUser.ads_watched + localUser.ads_watched;
        mergedUser.adsWatched = localUser.adsWatched;

        foreach(AWSAdsWatched onlineAd in onlineUser.adsWatched) {
            AWSAdsWatched existingAd = mergedUser.adsWatched.Find(item => onlineAd.videoId == item.videoId);        //Find a matching Ad Watched in the other device
            if(existingAd == null) {                                                                                // Add previous online ads watched that are missing
                mergedUser.adsWatched.Add(onlineAd);
            }
            else {
                if(onlineAd.videoId == existingAd.videoId) {
                    // A video present in both lists gets the online counter added to the local
                    // entry's counter, while online-only videos are appended. Example: local
                    // counter 2 and online counter 3 give 5.
                    existingAd.counter += onlineAd.counter;
                }
            }
        }
    }

    void Missions() {
        // Missions are matched by referenceID, with the local list as the base.
        mergedUser.missions = localUser.missions;
        foreach (AWSMission onlineMission in onlineUser.missions) {
            if(mergedUser.missions.Exists(item => item.referenceID == onlineMission.referenceID)) {
                int index = mergedUser.missions.FindIndex(item => item.referenceID == onlineMission.referenceID);
                // Claimed and completed can only be switched on by the online copy, never cleared,
                // while progress is always taken from online even if it is lower than the local
                // value.
                if(onlineMission.claimed) {
                    mergedUser.missions[index].claimed = onlineMission.claimed;
                }
                if(onlineMission.completed) {
                    mergedUser.missions[index].completed = onlineMission.completed;
                }
                mergedUser.missions[index].progress = onlineMission.progress;
            }
            else {
                mergedUser.missions.Add(onlineMission);
            }
        }        
    }

    void Beasts() {
        mergedUser.beasts = localUser.beasts;
        foreach(AWSBeasts onlineBeast in onlineUser.beasts) {
            if(mergedUser.beasts.Exists(item => item.iD == onlineBeast.iD)) {
                int index = mergedUser.beasts.FindIndex(item => item.iD == onlineBeast.iD);
                // Beasts are matched by iD; unlocked can only turn on, and points always take the
                // online value.
                if(onlineBeast.unlocked) {
                    mergedUser.beasts[index].unlocked = onlineBeast.unlocked;
                }
                mergedUser.beasts[index].points = onlineBeast.points;
            }
            else {
                mergedUser.beasts.Add(onlineBeast);
            }
        }
    }

    void Scores() {
        mergedUser.scores = localUser.scores;
        foreach(AWSScore score in onlineUser.scores) {
            // For a level present in both copies the higher score is kept, and online-only levels
            // are appended. Example: local 100 and online 150 for the same level give 150.
            if(mergedUser.scores.Exists(item => item.level == score.level)) {
                int index = mergedUser.scores.FindIndex(item => item.level == score.level);
                if(mergedUser.scores[index].score < score.score) {
                    mergedUser.scores[index].score = score.score;
                    mergedUser.scores_total += score.score;
                }
                
            }
            else {
                mergedUser.scores.Add(score);
            }
        }
        // scores_total is recomputed from the merged list, replacing any running total added in
        // the loop, so it always equals the sum of the kept scores.
        mergedUser.scores_total = mergedUser.scores.Sum(item => item.score);
    }
}
