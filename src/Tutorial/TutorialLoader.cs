/*
 * Keeps one TutorialData in memory and stores it through MobileSaveLoadManager under the key
 * data7. Every accessor and setter first calls ValidateGameData, which loads the stored record or
 * creates a default one. Each setter then changes flags and saves the whole record at once.
 * TutorialRoundTwoCompleted also raises the static OnTutorialComplete event. The loaded flag is
 * static and shared across instances, while the record is per instance.
 */
using UnityEngine;

public class TutorialLoader
{

	private static bool _isDatabaseLoaded = false;

	public delegate void TutorialDelegate();
	public static event TutorialDelegate OnTutorialComplete;

	private TutorialData _tutorialData;

	public TutorialData TutorialData
	{
		get
		{
			ValidateGameData();
			return _tutorialData;
		} 
	}

	public bool TutorialIsCompleted
	{
		get
		{
			ValidateGameData();
			return _tutorialData.hasShowedutorialRoundTwo;
		}
	}

	public void LoadDatabase()
	{
		if (!_isDatabaseLoaded)
		{
			ValidateGameData();

			LoadDataLocally();

			_isDatabaseLoaded = true;
		}
	}

	public void TutorialPart1Completed()
	{
		ValidateGameData();

		_tutorialData.hasShowedPart1Tutorial = true;

		TutorialDataSave();
	}

	public void HasShowedMainMenuTutorialPart1()
	{
		ValidateGameData();

		_tutorialData.hasShowedMainMenuTutorialPart1 = true;

		TutorialDataSave();
	}

	public void HasGivenFreeWeaponBox()
	{
		ValidateGameData();

		_tutorialData.hasGivenFreeWeaponBox = true;

		TutorialDataSave();
	}

	public void UpdateTutorial(AWSTutorial awsData)
	{
		ValidateGameData();

		// Copies seven flags from the given record, leaving the tracker array as it was, then
		// saves.
		_tutorialData.enemiesHasFirstTimeCharged = awsData.enemiesHasFirstTimeCharged;
		_tutorialData.hasGivenFreeWeaponBox = awsData.hasGivenFreeWeaponBox;
		_tutorialData.hasShowedLabTutorial = awsData.hasShowedLabTutorial;
		_tutorialData.hasShowedMainMenuTutorialPart1 = awsData.hasShowedMainMenuTutorialPart1;
		_tutorialData.hasShowedMainMenuTutorialPart2 = awsData.hasShowedMainMenuTutorialPart2;
		_tutorialData.hasShowedPart1Tutorial = awsData.hasShowedPart1Tutorial;
		_tutorialData.hasShowedutorialRoundTwo = awsData.hasShowedutorialRoundTwo;

		TutorialDataSave();
	}


	public void HasShowedMainMenuTutorialPart2()
	{
		ValidateGameData();

		_tutorialData.hasShowedMainMenuTutorialPart2 = true;

		TutorialDataSave();
	}


	public void HasShowedLabTutorial()
	{
		ValidateGameData();

		_tutorialData.hasShowedLabTutorial = true;

		TutorialDataSave();
	}

	public void TutorialRoundTwoCompleted()
	{
		ValidateGameData();

		_tutorialData.hasShowedutorialRoundTwo = true;

		// Handlers run before the save, seeing the flag set in memory but not yet stored.
		if (OnTutorialComplete != null)
		{
			OnTutorialComplete();
		}

		TutorialDataSave();
	}

	public void EnemiesChargeInfoShowed()
	{
		ValidateGameData();

		_tutorialData.enemiesHasFirstTimeCharged = true;

		TutorialDataSave();
	}

	public void TutorialDataSave()
	{
		// Save Data Locally
		MobileSaveLoadManager.SaveData<TutorialData>("data7", _tutorialData);
	}


	/// <summary>
	/// Writes the in-memory record only when nothing is stored yet; an existing save is neither
	/// overwritten nor read into _tutorialData here.
	/// </summary>
	private void LoadDataLocally()
	{
		// Load Data Locally
		var localData = MobileSaveLoadManager.LoadData<TutorialData>("data7");

		if (localData == null)
		{
			// Save Data Locally
			MobileSaveLoadManager.SaveData<TutorialData>("data7", _tutorialData);
		}
	}

	/// <summary>
	/// Tries the stored record first and falls back to a new TutorialData, whose constructor seeds
	/// the eighteen tracker keys; either way the loaded flag is set.
	/// </summary>
	private void ValidateGameData()
	{
		if (!_isDatabaseLoaded)
		{
			if (_tutorialData == null)
			{
				_tutorialData = MobileSaveLoadManager.LoadData<TutorialData>("data7");

				_isDatabaseLoaded = true;
			}

			if (_tutorialData == null)
			{
				_tutorialData = new TutorialData();
				_isDatabaseLoaded = true;
			}
		}
	}

	public void SaveTutorialTracking(string key, bool value = false)
	{
		ValidateGameData();

		// Every entry with the key is updated through the index. An unknown key changes nothing,
		// but the record is saved either way.
		for (int i = 0; i < _tutorialData.tutorialProgressTrack.Length; i++)
		{
			if (_tutorialData.tutorialProgressTrack[i].key == key)
			{
				_tutorialData.tutorialProgressTrack[i].value = value;
			}
		}
		TutorialDataSave();
	}

	public TutorialTrackerData[] GetTutorialProgress()
	{
		ValidateGameData();

		return _tutorialData.tutorialProgressTrack;
	}

	/// <summary>
	/// Returns the first matching entry's value, or null for an absent key, so callers can tell an
	/// unknown step from an unfinished one.
	/// </summary>
	public bool? HasTrackedKey(string key)
	{
		ValidateGameData();

		for (int i = 0; i < _tutorialData.tutorialProgressTrack.Length; i++)
		{
			if (_tutorialData.tutorialProgressTrack[i].key == key)
			{
				return _tutorialData.tutorialProgressTrack[i].value;
			}
		}

		return null;
	}
}
