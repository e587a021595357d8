/*
 * XML-serialisable wrapper holding a list of SavedMission records, written as Mission elements.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("Completed Missions")]
public class MissionProgress
{
	[XmlArray("Missions")]
	[XmlArrayItem("Mission")]
	public List<SavedMission> missions = new List<SavedMission>();
}
