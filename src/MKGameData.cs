/*
 * Holds a player's saved progress on a tagged scene component and converts it to and from one flat
 * JSON object. That progress covers coins, nitros, the coin multiplier, the tutorial step, owned
 * parts, part levels, best times and the current selections. LoadDefaultData builds a fresh
 * profile in place. SerializeToJSON and DeserializeFromJSON mirror each other field by field
 * through the PROPERTY_ keys. Jagged arrays are flattened into count and cell keys by two private
 * helpers. CopyInformationFrom moves a deserialized copy into the live instance, so a new
 * persisted field has to be written in all three of these methods to survive a save and load.
 */
using System;
using UnityEngine;
using BestHTTP;


/// <summary>
/// The live copy is the component reached through MKTaggedSingleton&lt;MKGameData&gt;.Instance.
/// MKGameDataSaver.LoadData also adds short-lived instances to untagged GameObjects while loading.
/// </summary>
public class MKGameData : MKTaggedSingleton<MKGameData>, IJSONSerializable
{

    /// ///////////////////////////////////////////////////////////////////////////
    ///   DECLARE HERE ALL THE PROPERTIES YOU WANT TO STORE IN PLAYER PREFERENCES
    /// ///////////////////////////////////////////////////////////////////////////

    const string PROPERTY_COINS_PURCHASE_COUNT = "PROPERTY_COINS_PURCHASE_COUNT";
    /// <summary>
    /// These strings are the keys in the saved JSON. Changing a value means files written before
    /// the change no longer hold a key with the new name.
    /// </summary>
    const string PROPERTY_COINS = "PROPERTY_COINS";
    const string PROPERTY_NITROS = "PROPERTY_NITROS";
    const string PROPERTY_COINS_MULTIPLIER = "PROPERTY_COINS_MULTIPLIER";
    const string PROPERTY_TUTORIAL_STEP = "PROPERTY_TUTORIAL_STEP";
    const string PROPERTY_PARTS_OWNED = "PROPERTY_PARTS_OWNED";
    const string PROPERTY_PARTS_LEVELS = "PROPERTY_PARTS_LEVELS";
    const string PROPERTY_BEST_TIMES = "PROPERTY_BEST_TIMES";
    const string PROPERTY_BEST_LAP_TIMES = "PROPERTY_BEST_LAP_TIMES";
    const string PROPERTY_CHOSEN_CHARACTER_ID = "PROPERTY_CHOSEN_CHARACTER_ID";
    const string PROPERTY_CHOSEN_VEHICLE_ID = "PROPERTY_CHOSEN_VEHICLE_ID";
    const string PROPERTY_CHOSEN_COURSE_ID = "PROPERTY_CHOSEN_COURSE_ID";

    const string CONST_PREF_SFX_ON = "CONST_PREF_FX_ON";
    const string CONST_PREF_MUSIC_ON = "CONST_PREF_MUSIC_ON";
    const string CONST_PREF_TILT_SENSITIVITY = "CONST_PREF_TILT_SENSITIVITY";
    const string CONST_PREF_CONTROL_TYPE = "CONST_PREF_CONTROL_TYPE";
    const string CONST_PREF_DIFFICULTY = "CONST_PREF_DIFFICULTY";
    ///////////////////////////////////////////////////////////////////////////

    const int CONST_INDEX_KART = 0;
    const int CONST_INDEX_TIRE = 1;
    const int CONST_INDEX_ACCESORY = 2;
    const int CONST_INDEX_COLOUR = 3;

    /// <summary>
    /// Added to a matrix name to store its row count, and to name_row to store that row's length.
    /// Cell keys use name_row_column with no suffix, so they never share a key with a count.
    /// </summary>
    const string CONST_PROPERTY_MATRIX_COUNT_SUFFIX = "_Count";

    public MKGameData ()
    {

    }

    /// <summary>
    /// MKTaggedSingleton.Awake calls this only on an instance that passed its duplicate-tag check.
    /// </summary>
    protected override void SingletonAwakeDontOverrideAwake()
    {
        BFDebug.Log("Awake of MKGameData");
    }

    /// <summary>
    /// Overwrites every field of this instance with starting values. It touches only memory;
    /// nothing reaches disk until MKGameDataSaver.Save. SCR_partData.Initiate is called ahead of
    /// every read of the order arrays below, whose lengths size each row.
    /// </summary>
    public void LoadDefaultData()
    {
        BFDebug.Log("Loading default data");
        GameVersion = MKDefaults.CONST_BUNDLE_VERSION;
        Coins = MKDefaults.CONST_INITIAL_COINS;
        Nitros = MKDefaults.CONST_INITIAL_NITROS;
        CoinsMultiplier = MKDefaults.CONST_INITIAL_COINS_MULTIPLIER;
        TutorialStep = MKPlayer.CONST_TUTORIAL_STATE_1ST_RACE;

        SCR_partData.Initiate();

        // PartsOwned is indexed [category][part], and any nonzero value counts as owned (see
        // MKPlayer.OwnsPartWithIndex). In the kart row only the first kart starts owned; tires,
        // accessories and characters take their flags from MKDefaults.
        this.PartsOwned = new int[MKDefaults.CONST_PARTS_CATEGORIES][];
        this.PartsOwned[SCR_partData.CATEGORY_KART] = new int[SCR_partData.kartOrder.Length];
        this.PartsOwned[SCR_partData.CATEGORY_KART][0] = 1;

        this.PartsOwned[SCR_partData.CATEGORY_TIRE] = new int[SCR_partData.tireOrder.Length];
        this.PartsOwned[SCR_partData.CATEGORY_TIRE][SCR_partData.TIRE_LUMPY] = MKDefaults.CONST_PART_INITIALLY_OWNED_TIRE_LUMPY;
        this.PartsOwned[SCR_partData.CATEGORY_TIRE][SCR_partData.TIRE_STANDARD] = MKDefaults.CONST_PART_INITIALLY_OWNED_TIRE_STANDARD;
        this.PartsOwned[SCR_partData.CATEGORY_TIRE][SCR_partData.TIRE_ROUNDED] = MKDefaults.CONST_PART_INITIALLY_OWNED_TIRE_ROUNDED;
        this.PartsOwned[SCR_partData.CATEGORY_TIRE][SCR_partData.TIRE_SPIKED] = MKDefaults.CONST_PART_INITIALLY_OWNED_TIRE_SPIKED;

        this.PartsOwned[SCR_partData.CATEGORY_ACCESSORY] = new int[SCR_partData.accessoryOrder.Length];
        this.PartsOwned[SCR_partData.CATEGORY_ACCESSORY][SCR_partData.ACCESSORY_NONE] = MKDefaults.CONST_PART_INITIALLY_OWNED_ACCESSORY_NONE;
        this.PartsOwned[SCR_partData.CATEGORY_ACCESSORY][SCR_partData.ACCESSORY_GLIDEWING] = MKDefaults.CONST_PART_INITIALLY_OWNED_ACCESSORY_GLIDEWING;
        this.PartsOwned[SCR_partData.CATEGORY_ACCESSORY][SCR_partData.ACCESSORY_DASHWING] = MKDefaults.CONST_PART_INITIALLY_OWNED_ACCESSORY_DASHWING;
        this.PartsOwned[SCR_partData.CATEGORY_ACCESSORY][SCR_partData.ACCESSORY_LEFACEFACE] = MKDefaults.CONST_PART_INITIALLY_OWNED_ACCESSORY_LEFACEFACE;

        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER] = new int[SCR_partData.characterOrder.Length];
        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_RAPTORJESUS] = MKDefaults.CONST_PART_INITIALLY_OWNED_CHA_RAPTORJESUS;
        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_TROLL] = MKDefaults.CONST_PART_INITIALLY_OWNED_CHA_TROLL;
        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_COURAGEWOLF] = MKDefaults.CONST_PART_INITIALLY_OWNED_CHA_COURAGEWOLF;
        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_BUSINESSCAT] = MKDefaults.CONST_PART_INITIALLY_OWNED_CHA_BUSINESSCAT;
        this.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_CTHULHU] = MKDefaults.CONST_PART_INITIALLY_OWNED_CHA_CTHULHU;

        // Only three rows exist here, for kart, tire and accessory. Each starts at level 0 because
        // new int arrays are zero-filled.
        this.PartsLevels = new int[3][];
        this.PartsLevels[SCR_partData.CATEGORY_KART] = new int[SCR_partData.kartOrder.Length];
        this.PartsLevels[SCR_partData.CATEGORY_TIRE] = new int[SCR_partData.tireOrder.Length];
        this.PartsLevels[SCR_partData.CATEGORY_ACCESSORY] = new int[SCR_partData.accessoryOrder.Length];

        // Every track gets CONST_NUMBER_OF_TIME_RECORDS slots seeded with float.MaxValue, so any
        // real time recorded is smaller than an empty slot.
        BestTimes = new float[MKDefaults.CONST_NUMBER_OF_TRACKS][];
        BestLapTimes = new float[MKDefaults.CONST_NUMBER_OF_TRACKS][];
        for (int i = 0; i < MKDefaults.CONST_NUMBER_OF_TRACKS; i++)
        {
            BestTimes[i] = new float[MKDefaults.CONST_NUMBER_OF_TIME_RECORDS];
            BestLapTimes[i] = new float[MKDefaults.CONST_NUMBER_OF_TIME_RECORDS];
            for (int j = 0; j < MKDefaults.CONST_NUMBER_OF_TIME_RECORDS; j++)
            {
                BestTimes[i][j] = float.MaxValue;
                BestLapTimes[i][j] = float.MaxValue;
            }
        }

        this.ChosenCharacterId = MKDefaults.CONST_INITIAL_CHARACTER_ID;
        this.ChosenVehicleId = MKDefaults.CONST_INITIAL_VEHICLE_ID;
        this.ChosenCourseId = MKDefaults.CONST_INITIAL_COURSE_ID;

        // SMStoreEvent.CoinsPurchase increments this counter and tags purchases 1 through 5 in its
        // event string.
        CoinPurchasesCount = 0;

        
    }

    /// <summary>
    /// Only logs a warning. MKGameDataSaver.Initialize calls it when
    /// GameVersionHasChangedAndHasSavedData is true.
    /// </summary>
    public void LoadDefaultDataForNewFields()
    {
        Debug.LogWarning("Loading default data for new fields");
    }

    /// <summary>
    /// Builds the full JSON on each call, so logging an instance serializes every matrix. Save and
    /// LoadData both log this way.
    /// </summary>
    public override string ToString()
    {
        return "MKData:(json print) [ " + SerializeToJSON() + "]";
		
    }

    /// <summary>
    /// Arrays are assigned by reference, so afterwards this instance and otherInstance share the
    /// same jagged arrays. LoadData can destroy the source component right after because that does
    /// not free the arrays.
    /// </summary>
    public void CopyInformationFrom(MKGameData otherInstance)
    {
        BFDebug.Assert(otherInstance != null);
        Coins = otherInstance.Coins;
        Nitros = otherInstance.Nitros;
        CoinsMultiplier = otherInstance.CoinsMultiplier;
        BestTimes = otherInstance.BestTimes;
        BestLapTimes = otherInstance.BestLapTimes;
        TutorialStep = otherInstance.TutorialStep;
        PartsLevels = otherInstance.PartsLevels;
        PartsOwned = otherInstance.PartsOwned;
        ChosenCharacterId = otherInstance.ChosenCharacterId;
        ChosenVehicleId = otherInstance.ChosenVehicleId;
        ChosenCourseId = otherInstance.ChosenCourseId;
        CoinPurchasesCount = otherInstance.CoinPurchasesCount;
    }



    /// <summary>
    /// Scalars are stored under their own keys. Each matrix is spread over many flat keys by
    /// SerializeMatrixAndStoreIntoJSON. Every key written here must be read back in
    /// DeserializeFromJSON under the same name.
    /// </summary>
    public string SerializeToJSON()
    {
        JSON json = new JSON();

        // SERIALIZE HERE ALL THE PROPERTIES TO THE JSON OBJECT 

        json[PROPERTY_COINS] = Coins;
        json[PROPERTY_NITROS] = Nitros;
        json[PROPERTY_COINS_MULTIPLIER] = CoinsMultiplier;
        json[PROPERTY_TUTORIAL_STEP] = TutorialStep;
        this.SerializeMatrixAndStoreIntoJSON<int>(this.PartsOwned, PROPERTY_PARTS_OWNED, json);
        this.SerializeMatrixAndStoreIntoJSON<int>(this.PartsLevels, PROPERTY_PARTS_LEVELS, json);
        this.SerializeMatrixAndStoreIntoJSON<float>(this.BestTimes, PROPERTY_BEST_TIMES, json);
        this.SerializeMatrixAndStoreIntoJSON<float>(this.BestLapTimes, PROPERTY_BEST_LAP_TIMES, json);
        json[PROPERTY_CHOSEN_CHARACTER_ID] = ChosenCharacterId;
        json[PROPERTY_CHOSEN_VEHICLE_ID] = ChosenVehicleId;
        json[PROPERTY_CHOSEN_COURSE_ID] = ChosenCourseId;
        json[PROPERTY_COINS_PURCHASE_COUNT] = CoinPurchasesCount;

        return json.serialized;
    }



    /// <summary>
    /// Replaces every serialized field of this instance, which is why MKGameDataSaver calls it on a
    /// throwaway instance. The two lambdas adapt ToInt and ToFloat to the generic matrix reader, so
    /// one routine handles both the int and the float grids.
    /// </summary>
    public void DeserializeFromJSON(string jsonString)
    {
        JSON json = new JSON(jsonString);
        BFDebug.Assert(json);

        // DESERIALIZE HERE ALL THE PROPERTIES FROM THE JSON OBJECT

        Coins = json.ToInt(PROPERTY_COINS);
        Nitros = json.ToInt(PROPERTY_NITROS);
        CoinsMultiplier = json.ToInt(PROPERTY_COINS_MULTIPLIER);
        TutorialStep = json.ToInt(PROPERTY_TUTORIAL_STEP);
        Func<JSON, string, int> intParser = (j, field) => {
            return j.ToInt(field);
        };
        Func<JSON, string, float> floatParser = (j, field) => {
            return j.ToFloat(field);
        };
        this.PartsOwned = this.DeserializeMatrixFromJSON<int>(json, PROPERTY_PARTS_OWNED, intParser);
        this.PartsLevels = this.DeserializeMatrixFromJSON<int>(json, PROPERTY_PARTS_LEVELS, intParser);
        this.BestTimes = this.DeserializeMatrixFromJSON<float>(json, PROPERTY_BEST_TIMES, floatParser);
        this.BestLapTimes = this.DeserializeMatrixFromJSON<float>(json, PROPERTY_BEST_LAP_TIMES, floatParser);

        this.ChosenCharacterId = json.ToInt(PROPERTY_CHOSEN_CHARACTER_ID);
        this.ChosenVehicleId = json.ToInt(PROPERTY_CHOSEN_VEHICLE_ID);
        this.ChosenCourseId = json.ToInt(PROPERTY_CHOSEN_COURSE_ID);

        CoinPurchasesCount = json.ToInt(PROPERTY_COINS_PURCHASE_COUNT);
    }


    /// <summary>
    /// Worked example: a matrix named M with rows of lengths 2 and 1 writes M_Count=2, M_0_Count=2,
    /// M_0_0, M_0_1, M_1_Count=1 and M_1_0. A null matrix or a null row throws a
    /// NullReferenceException when its Length is read.
    /// </summary>
    private void SerializeMatrixAndStoreIntoJSON<T>(T[][] matrix, string matrixName, JSON json)
    {
        json[matrixName + CONST_PROPERTY_MATRIX_COUNT_SUFFIX] = matrix.Length;
        for (int i = 0; i < matrix.Length; i++)
        {
            json[matrixName + "_" + i + CONST_PROPERTY_MATRIX_COUNT_SUFFIX] = matrix[i].Length;
            for (int j = 0; j < matrix[i].Length; j++)
            {
                json[matrixName + "_" + i + "_" + j] = matrix[i][j];
            }
        }
    }

    /// <summary>
    /// Reverses SerializeMatrixAndStoreIntoJSON. It reads the row count, then each row's length,
    /// allocates the arrays to those sizes and fills every cell through extractor using the
    /// name_row_column key. The asserts require every count to be positive.
    /// </summary>
    private T[][] DeserializeMatrixFromJSON<T>(JSON json, string matrixName, Func<JSON, string, T> extractor)
    {
        BFDebug.Assert(matrixName);
        BFDebug.Assert(json);
        int rowCount = json.ToInt(matrixName + CONST_PROPERTY_MATRIX_COUNT_SUFFIX);
        BFDebug.Assert(rowCount > 0);
        T[][] matrix = new T[rowCount][];
        for (int i = 0; i < rowCount; i++)
        {
            int columnCount = json.ToInt(matrixName + "_" + i + CONST_PROPERTY_MATRIX_COUNT_SUFFIX);
            BFDebug.Assert(columnCount > 0);
            matrix[i] = new T[columnCount];
            for (int j = 0; j < columnCount; j++)
            {
                string jsonField = matrixName + "_" + i + "_" + j;
                matrix[i][j] = extractor(json, jsonField);
            }
        }
        return matrix;
    }


    #region PROPERTIES

    public string GameVersion { get; set; }

    public int Coins { get; set; }

    public int Nitros { get; set; }

    public int CoinsMultiplier { get; set; }

    public int TutorialStep { get; set; }

    /// <summary>
    /// Indexed [category][part] with SCR_partData category constants. PartsLevels uses the same
    /// layout.
    /// </summary>
    public int[][] PartsOwned { get; set; }
    public int[][] PartsLevels { get; set; }
    /// <summary>
    /// Indexed [track][record slot]. float.MaxValue marks a slot with no recorded time.
    /// </summary>
    public float[][] BestTimes { get; set; }
    public float[][] BestLapTimes { get; set; }
    public int ChosenCharacterId { get; set; }

    public int ChosenVehicleId { get; set; }

    public int ChosenCourseId { get; set; }

    public int CoinPurchasesCount { get; set; }

    #endregion
}
