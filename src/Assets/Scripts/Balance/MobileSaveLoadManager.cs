using System;
using System.IO;
using UnityEngine;

// Player progress: one encrypted XML file per key in the persistent data folder.
public static class MobileSaveLoadManager
{
    public static void SaveData<T>(string key, T data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(FilePath(key), EncryptedXmlSerializer.ObjectToByteArray(data));
    }

    // Null when nothing was saved under the key, or the save cannot be read.
    public static T LoadData<T>(string key) where T : class
    {
        string path = FilePath(key);
        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            return EncryptedXmlSerializer.ByteArrayToObject<T>(File.ReadAllBytes(path));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Cannot read saved " + key + ": " + e.Message);
            return null;
        }
    }

    private static string FilePath(string key)
    {
        return Path.Combine(Application.persistentDataPath, key);
    }
}
