/*
 * Holds the app configuration. It is loaded lazily from the "data4" save or created as a default,
 * and it is replaced when AmazonManager passes in a getConfig response. UpdateFromJson takes the
 * config from the first item of the parsed result and saves it back, so the next launch starts
 * from the last config received.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigHandler
{
    #region Fields

    private AmazonConfig configuration;

    #endregion

    #region Properties

    /// <summary>
    /// Never returns null, because Init loads or creates a config first.
    /// </summary>
    public AmazonConfig Configuration
    {
        get
        {
            Init();
            return this.configuration;
        }
    }

    #endregion

    #region Methods

    public void UpdateFromJson(string savedData)
    {
        Init();

        Result result = JsonUtility.FromJson<Result>(savedData);
        // Only the first item's config is used. An empty Items list throws
        // ArgumentOutOfRangeException before Save runs.
        this.configuration = result.result.Items[0].config;

        Save();
    }

    #endregion

    #region Private Methods

    private void Save()
    {
        MobileSaveLoadManager.SaveData<AmazonConfig>("data4", this.configuration);
    }

    private void Init()
    {
        // Falls back in order: the in-memory value, then the saved file, then a new default.
        if (this.configuration == null)
        {
            this.configuration = MobileSaveLoadManager.LoadData<AmazonConfig>("data4");
        }

        if (this.configuration == null)
        {
            this.configuration = new AmazonConfig();
        }
    }

    #endregion

    #region Internal Classes

    [System.Serializable]
    public class Result
    {
        public Item result;
    }

    [System.Serializable]
    public class Item
    {
        public List<Parameters> Items;

        public Item()
        {
            this.Items = new List<Parameters>();
        }
    }

    [System.Serializable]
    public class Parameters
    {
        public AmazonConfig config;
    }

    #endregion
}
