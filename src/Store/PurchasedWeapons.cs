/*
 * XML-serialisable list of purchased item strings, written as Weapon elements under Weapons.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("Purchases")]
public class PurchasedWeapons
{
	[XmlArray("Weapons")]
	[XmlArrayItem("Weapon")]
	public List<string> purchasedItems = new List<string>();
}
