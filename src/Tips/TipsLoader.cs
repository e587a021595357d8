/*
 * Lazily fills a tip list from the Resources asset Tips/TipsContainer, adding each distinct string
 * once. The loaded flag is static and shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsLoader
{
	private static bool _isDatabaseLoaded = false;
	private List<string> tipsList;

	public List<string> TipList
	{
		get
		{
			ValidateDatabase();
			return tipsList;
		}
	}


	public void LoadDatabase()
	{
		if (!_isDatabaseLoaded)
		{
			LoadDataBaseForce();
			_isDatabaseLoaded = true;
		}
	}

	public void ClearDatabase()
	{
		tipsList.Clear();
		_isDatabaseLoaded = false;
	}



	private void LoadDataBaseForce()
	{
		ValidateDatabase();

		TipsContainer serialisedData = Resources.Load<TipsContainer>("Tips/TipsContainer");

		foreach (string item in serialisedData.list)
		{
			if (!tipsList.Contains(item))
			{
				tipsList.Add(item);
			}
		}
	}



	/// <summary>
	/// Creating the list before calling LoadDatabase stops the recursion, since LoadDataBaseForce
	/// calls back here and now finds the list non-null.
	/// </summary>
	private void ValidateDatabase()
	{
		if (tipsList == null)
		{
			tipsList = new List<string>();
			if (!_isDatabaseLoaded)
			{
				LoadDatabase();
			}
		}
	}
}
