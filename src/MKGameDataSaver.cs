/*
 * Persists the live MKGameData to one file under Application.persistentDataPath as JSON passed
 * through Base64Encode, and keeps a copy of the previous file beside it. When the component is
 * enabled it seeds default data if no file exists. Save copies the current file to the backup
 * before overwriting it. Load reads the file into a temporary MKGameData, copies that into the
 * live instance, and falls back to the backup when reading throws. Outcomes are reported both as
 * bool results and through the events.
 */
using System;
using UnityEngine;
using System.IO;
using BFStringExceptions;
using BFObjectExtensions;
public class MKGameDataSaver : MKTaggedSingleton<MKGameDataSaver>
{
    /// <summary>
    /// OnErrorWhileLoading fires before the backup is tried, so OnDataLoaded can follow it when the
    /// backup loads. The error events carry the caught exception.
    /// </summary>
    public event Action OnDataSaved, OnDataLoaded, OnNoDataToLoad;
    public event Action<Exception> OnErrorWhileSaving, OnErrorWhileLoading;
    protected override void SingletonAwakeDontOverrideAwake()
    {
    }

    /// <summary>
    /// Runs on every enable, not only the first. It needs the tagged MKGameData object to exist
    /// already, since its Instance asserts on a missing object.
    /// </summary>
    void OnEnable()
    {
        Initialize();
    }

    string DataPath
    {
        get
        {
            return Application.persistentDataPath + "/" + MKDefaults.CONST_GAME_DATA_FILENAME;
        }
    }

    string BackupPath
    {
        get
        {
            // The suffix is added straight onto the file name, with no separator and no change of
            // extension.
            return DataPath + "BACKUP";
        }
    }
    void Initialize()
    {
        BFDebug.Log("MKDataSaver Initialize");
        if (!HasSavedData)
        {
            // Defaults are loaded into memory only; the file is created by the first Save.
            MKTaggedSingleton<MKGameData>.Instance.LoadDefaultData();
        }

        else if (GameVersionHasChangedAndHasSavedData)
        {
            MKTaggedSingleton<MKGameData>.Instance.LoadDefaultDataForNewFields();
        }
    }

    /// <summary>
    /// Returns false whenever the copy throws, for example on a first save when no data file exists
    /// yet. Save ignores this result.
    /// </summary>
    bool BackupFile()
    {
        try
        {
            File.Copy(DataPath, BackupPath, true);
            return true;
        }
        catch (System.Exception exception)
        {
            BFDebug.NotUsed(exception);
            return false;
        }
    }

    bool RestoreBackupFile()
    {
        try
        {
            File.Copy(BackupPath, DataPath, true);
            return true;
        }
        catch (System.Exception exception)
        {
            BFDebug.NotUsed(exception);
            return false;
        }
    }

    public bool Save()
    {
        // Copying before the write means the backup holds the previous save even if the write
        // below throws partway through.
        BackupFile();
        try
        {
            BFDebug.Log("SAVING DATA: About to serialize: " + MKTaggedSingleton<MKGameData>.Instance.ToString());
            string serializedData = MKTaggedSingleton<MKGameData>.Instance.SerializeToJSON();
            BFDebug.Log("SAVING DATA: JSON serialized data: " + serializedData);
            string encodedData = serializedData.Base64Encode();

            BFDebug.Log("SAVING DATA: encoded serialized JSON data: " + encodedData);
            File.WriteAllText(DataPath, encodedData);
            BFDebug.Log("SAVING DATA: Encoded serialized JSON data was written into file: " + DataPath);
            this.Notify(OnDataSaved);
            return true;
        }
        catch (Exception exception)
        {
            this.Notify(OnErrorWhileSaving, exception);
            return false;
        }
    }

    /// <summary>
    /// Never returns false: every failure reaches Load as an exception. The live data changes only
    /// after DeserializeFromJSON has finished on the temporary instance.
    /// </summary>
    bool LoadData(string path)
    {
        BFDebug.Log("LOADING DATA: trying to load data from path: " + path);
        string encodedJsonData = File.ReadAllText(path);
        BFDebug.Log("LOADING DATA: encoded json data from file is: " + encodedJsonData);
        string jsonData = encodedJsonData.Base64Decode();
        BFDebug.Log("LOADING DATA: decoded json data from file is: " + jsonData);

        // Deserializing into a throwaway component means a parse failure leaves the live data
        // untouched.
        GameObject tempGO = new GameObject();
        MKGameData tempData = tempGO.AddComponent<MKGameData>();

        tempData.DeserializeFromJSON(jsonData);
        BFDebug.Log("LOADING DATA: hidrated MKData from file is " + tempData);

        // The copied arrays are shared rather than duplicated, so destroying the temporary
        // GameObject next leaves the live data intact.
        MKTaggedSingleton<MKGameData>.Instance.CopyInformationFrom(tempData);
        GameObject.Destroy(tempGO);

        this.Notify(OnDataLoaded);
        return true;
    }
    public bool Load()
    {
        if (HasSavedData)
        {
            try
            {
                // An exception while reading or decoding is reported through OnErrorWhileLoading;
                // then the backup, the last good save, is brought back and loaded. A false return
                // means the backup could not be read either.
                LoadData(this.DataPath);
                return true;
            }
            catch (Exception exception)
            {
                Debug.LogError("LOADING DATA: exception occurred" + exception);
                this.Notify(OnErrorWhileLoading, exception);
                try
                {
                    // RestoreBackupFile overwrites the data file with the backup, so the
                    // unreadable file is replaced before the second read.
                    return RestoreBackupFile() && LoadData(this.DataPath);
                }
                catch (Exception backupException)
                {
                    BFDebug.NotUsed(backupException);
                    return false;
                }
            }
        }
        else
        {
            this.Notify(OnNoDataToLoad);
            BFDebug.Log("LOADING DATA: No data file found");
            return false;
        }
    }

    bool HasSavedData
    {
        get
        {
            return File.Exists(DataPath);
        }
    }

    bool GameVersionHasChangedAndHasSavedData
    {
        get
        {
            // This is true only when a version is set and differs from CONST_BUNDLE_VERSION.
            // LoadDefaultData sets exactly that value, so this stays false unless GameVersion is
            // changed elsewhere.
            bool hasPropValue = !string.IsNullOrEmpty(MKTaggedSingleton<MKGameData>.Instance.GameVersion);
            bool propvalueMatches = hasPropValue && MKTaggedSingleton<MKGameData>.Instance.GameVersion.Equals(MKDefaults.CONST_BUNDLE_VERSION);
            bool result = hasPropValue && !propvalueMatches;
            return hasPropValue && result && HasSavedData;
        }
    } 
}
