/*
 * Serialisable snapshot of one mission's state, copied field by field from a Mission.
 */
using System;

[Serializable]
public class SavedMission
{
	public string referenceId;
	public string description;
	public int progress;
	public bool completed;
	public bool claimed;

	/// <summary>
	/// Needed by XmlSerializer, which builds instances without arguments.
	/// </summary>
	public SavedMission()
	{
	}

	public SavedMission(Mission mission)
	{
		referenceId 	= mission.reference;
		description 	= mission.description;
		progress 		= mission.progress;
		completed 		= mission.completed;
		claimed 		= mission.claimed;
	}
}
