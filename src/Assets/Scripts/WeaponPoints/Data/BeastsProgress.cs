/*
 * XML-serialisable container that holds the saved progress record of each beast under a single
 * root element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Beasts Progress")]
[System.Serializable]
public class BeastsProgress {
    public List<WeaponPointUserData> beasts = new List<WeaponPointUserData>();
}
