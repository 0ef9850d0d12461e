/*
 * Keeps audio, input, difficulty and per-vehicle part choices between sessions through Unity
 * PlayerPrefs, reading and writing static fields held by SCR_soundControl, SCR_input, SCR_main and
 * SCR_customVehicle. Save writes every value and then flushes. Load restores only keys that
 * already exist, so values set before it runs stay in place on a first run. Both methods walk the
 * same key table from SCR_main.GetVehicleSettingStr, where the outer index is a vehicle slot and
 * the inner index is a part category matched against the CONST_INDEX values.
 */
using UnityEngine;

public class MKPlayerPreferences : MKSingleton<MKPlayerPreferences> 
{
	#region structure

	public MKPlayerPreferences()
	{
	}

	#endregion

	#region Interface

	/// <summary>
	/// Save current player preferences.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt(CONST_PREF_SFX_ON, 			SCR_soundControl.fxOn);
		PlayerPrefs.SetInt(CONST_PREF_MUSIC_ON, 		SCR_soundControl.musOn);
		PlayerPrefs.SetInt(CONST_PREF_TILT_SENSITIVITY, SCR_input.tiltSensitivity);
		PlayerPrefs.SetInt(CONST_PREF_CONTROL_TYPE, 	SCR_input.controlType);
		PlayerPrefs.SetInt(CONST_PREF_DIFFICULTY, 		SCR_main.difficulty);

		// Each inner array holds one key per category for vehicle slot i; a category with no
		// branch below, such as index 0, is walked but never stored.
		string[][] settingKeys = SCR_main.GetVehicleSettingStr();
		for(int i = 0; i < settingKeys.Length; ++i)
		{
			for(int j = 0; j < settingKeys[i].Length; ++j)
			{
				if(j == CONST_INDEX_TIRE) 		PlayerPrefs.SetInt(settingKeys[i][j], SCR_customVehicle.vTire[i]);
				if(j == CONST_INDEX_ACCESORY) 	PlayerPrefs.SetInt(settingKeys[i][j], SCR_customVehicle.vAccessory[i]);
				if(j == CONST_INDEX_COLOUR) 	PlayerPrefs.SetInt(settingKeys[i][j], SCR_customVehicle.vColour[i]);
			}
		}

		// Flushes the values set above to disk, so they survive if the app is closed before Unity
		// writes prefs on its own.
		PlayerPrefs.Save();
		BFDebug.Log("preferences saved!");
	}

	/// <summary>
	/// Load player preferences.
	/// </summary>
	public void Load()
	{
	    if(PlayerPrefs.HasKey(CONST_PREF_SFX_ON))       SCR_soundControl.fxOn = PlayerPrefs.GetInt(CONST_PREF_SFX_ON);
	    if(PlayerPrefs.HasKey(CONST_PREF_MUSIC_ON))     SCR_soundControl.musOn = PlayerPrefs.GetInt(CONST_PREF_MUSIC_ON);
	    if(PlayerPrefs.HasKey(CONST_PREF_TILT_SENSITIVITY)) SCR_input.tiltSensitivity = PlayerPrefs.GetInt(CONST_PREF_TILT_SENSITIVITY);
	    if(PlayerPrefs.HasKey(CONST_PREF_CONTROL_TYPE)) 	SCR_input.controlType = PlayerPrefs.GetInt(CONST_PREF_CONTROL_TYPE);
	    if(PlayerPrefs.HasKey(CONST_PREF_DIFFICULTY)) SCR_main.difficulty = PlayerPrefs.GetInt(CONST_PREF_DIFFICULTY);
    	
		string[][] settingKeys = SCR_main.GetVehicleSettingStr();
		for(int i = 0; i < settingKeys.Length; ++i)
		{
			for(int j = 0; j < settingKeys[i].Length; ++j)
			{
				// A missing key leaves the current field value as it is, rather than resetting it
				// to zero.
				if(PlayerPrefs.HasKey(settingKeys[i][j]))
				{
					int id = PlayerPrefs.GetInt(settingKeys[i][j]);
					if(j == CONST_INDEX_TIRE) 
					{
						// A stored tire id is kept only if the player owns it, with j passed as
						// the category index; otherwise the slot falls back to id 0.
						bool owned = MKSingleton<MKPlayer>.Instance.OwnsPartWithIndex(j, id);

						if(owned)
						{
							SCR_customVehicle.vTire[i] = id; 	
						}
						else
						{	
							SCR_customVehicle.vTire[i] = 0;
							BFDebug.Log("**********" + id);
							BFDebug.Log(MKTaggedSingleton<MKGameData>.Instance.SerializeToJSON());
							BFDebug.Log("tire not owned");
						}	
					}

					if(j == CONST_INDEX_ACCESORY) 	
					{
						bool owned = MKSingleton<MKPlayer>.Instance.OwnsPartWithIndex(j, id);
						if(owned)
						{
							SCR_customVehicle.vAccessory[i] = id; 	
						}	
						else
						{
							SCR_customVehicle.vAccessory[i] = 0; 	
							BFDebug.Log("accessory not owned");
						}
					}

					// Colour is restored with no ownership check.
					if(j == CONST_INDEX_COLOUR) 	SCR_customVehicle.vColour[i] = id;

				}
			}
		}
	}

	#endregion
	
	#region privates

	const string CONST_PREF_SFX_ON = "CONST_PREF_FX_ON";
	const string CONST_PREF_MUSIC_ON = "CONST_PREF_MUSIC_ON";
	const string CONST_PREF_TILT_SENSITIVITY = "CONST_PREF_TILT_SENSITIVITY";
	const string CONST_PREF_CONTROL_TYPE = "CONST_PREF_CONTROL_TYPE";
	const string CONST_PREF_DIFFICULTY = "CONST_PREF_DIFFICULTY";

	/// <summary>
	/// Positions inside each inner key array; kart has no branch in Save or Load.
	/// </summary>
	const int CONST_INDEX_KART 		= 0;
	const int CONST_INDEX_TIRE 		= 1;
	const int CONST_INDEX_ACCESORY 	= 2;
	const int CONST_INDEX_COLOUR 	= 3;

	#endregion
}
