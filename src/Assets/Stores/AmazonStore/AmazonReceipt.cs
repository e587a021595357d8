using UnityEngine;
using System;

/// <summary>
/// this class is used to store the required fields in order to launch the verification to the backend
/// </summary>
[Serializable]
public class AmazonReceipt
{
    public string type;
    public string transactionId;
    public string receipt;

    public AmazonReceipt(string Store, string TransactionID, string Payload)
    {
        transactionId = TransactionID;
        receipt = Payload;

        // Store names map to the backend type values. Any other store, including null, falls to
        // the default "fake".
        switch (Store)
        {
            case "AppleAppStore":
                type = "IOS";
                break;
            case "GooglePlay":
               type = "Android";
                break;
            default:
                type= "fake";
                break;
        }
    }
}

/// <summary>
/// this class is used to map the response that comes from the backend using Json
/// </summary>
[Serializable]
public class AndroidServerReciept
{
    /// <summary>
    /// Field names must match the backend JSON keys, since name-based serializers map fields by
    /// their names.
    /// </summary>
    public string message;
    public AndroidReceipt receipt;
    public bool response;
    public int responseCode;
}

/// <summary>
/// this class maps one level of the Json
/// </summary>
[Serializable]
public class AndroidReceipt
{
    public string packageName;
    public string productId;
    public int purchaseTime;
    public int purchaseState;
    public string purchaseToken;
    public int status;
    public string service;
}

/// <summary>
/// this class is used to map the response that comes from the backend using Json
/// </summary>
[Serializable]
public class IOSServerReciept
{
    public string message;
    public IosReceipt receipt;
    public bool response;
    public int responseCode;
}

/// <summary>
/// this class maps one level of the Json
/// </summary>
[Serializable]
public class IosReceipt
{
    /// <summary>
    /// Snake-case names mirror the receipt JSON keys. Renaming a field stops it from being filled.
    /// </summary>
    public string receipt_type;
    public int adam_id;
    public int app_item_id;
    public string bundle_id;
    public string application_version;
    public int download_id;
    public int version_external_identifier;
    public string receipt_creation_date;
    /// <summary>
    /// Dates, including the _ms variants, are kept as strings, so no numeric parsing happens here.
    /// </summary>
    public string receipt_creation_date_ms;
    public string receipt_creation_date_pst;
    public string request_date;
    public string request_date_ms;
    public string request_date_pst;
    public string original_purchase_date;
    public string original_purchase_date_ms;
    public string original_purchase_date_pst;
    public string original_application_version;
    /// <summary>
    /// Holds one entry per in-app purchase in the receipt. It may be empty or null if the JSON has
    /// none.
    /// </summary>
    public InApp[] in_app;
}

/// <summary>
/// this class maps the end node of the Json
/// </summary>
[Serializable]
public class InApp
{
    /// <summary>
    /// quantity and is_trial_period are strings, matching how the response sends them.
    /// </summary>
    public string quantity;
    public string product_id;
    public string transaction_id;
    public string original_transaction_id;
    public string purchase_date;
    public string purchase_date_ms;
    public string purchase_date_pst;
    public string original_purchase_date;
    public string original_purchase_date_ms;
    public string original_purchase_date_pst;
    public string is_trial_period;
}
