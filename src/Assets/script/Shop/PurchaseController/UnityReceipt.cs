/*
 * JsonUtility target for a store receipt; the field names must match its JSON keys.
 */
using System;
using UnityEngine;

[Serializable]
public class UnityReceipt
{
    public string Store;
    public string TransactionID;
    public string Payload;
}
