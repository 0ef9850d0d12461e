/*
 * Saves sound, control, difficulty and kart-part settings through the player preferences singleton
 * and loads them back. It also checks that a stored part the player does not own loads as 0. Each
 * test first creates the singletons and the kart-part arrays.
 */
using UnityEngine;
using Xunit;

public class PreferencesTests : GameTest
{
	public PreferencesTests()
	{
		CreateSingletons();
		SCR_customVehicle.Initiate();
	}

	[Fact]
	public void SaveAndLoadThroughPlayerPrefs()
	{
		SCR_soundControl.fxOn = 0;
		SCR_soundControl.musOn = 1;
		SCR_input.tiltSensitivity = 2;
		SCR_input.controlType = SCR_input.CONTROL_TILT;
		SCR_main.difficulty = SCR_main.DIFFICULTY_HARD;
		SCR_customVehicle.vTire[1] = SCR_partData.TIRE_ROUNDED;
		SCR_customVehicle.vAccessory[1] = SCR_partData.ACCESSORY_GLIDEWING;
		SCR_customVehicle.vColour[1] = 2;
		MKSingleton<MKPlayerPreferences>.Instance.Save();

		// These values change after the save, so the load below has to bring the saved values
		// back.
		SCR_soundControl.fxOn = 1;
		SCR_input.tiltSensitivity = 0;
		SCR_input.controlType = SCR_input.CONTROL_TOUCH;
		SCR_main.difficulty = 0;
		SCR_customVehicle.Initiate();
		Application.persistentDataPath = dataPath;
		MKSingleton<MKPlayerPreferences>.Instance.Load();

		Assert.Equal(0, SCR_soundControl.fxOn);
		Assert.Equal(2, SCR_input.tiltSensitivity);
		Assert.Equal(SCR_input.CONTROL_TILT, SCR_input.controlType);
		Assert.Equal(SCR_main.DIFFICULTY_HARD, SCR_main.difficulty);
		Assert.Equal(SCR_partData.TIRE_ROUNDED, SCR_customVehicle.vTire[1]);
		Assert.Equal(SCR_partData.ACCESSORY_GLIDEWING, SCR_customVehicle.vAccessory[1]);
		Assert.Equal(2, SCR_customVehicle.vColour[1]);
	}

	[Fact]
	public void ASavedPartThePlayerDoesNotOwnFallsBackToZero()
	{
		// Written straight to PlayerPrefs without going through Save, so Load meets parts that are
		// not owned.
		PlayerPrefs.SetInt("vTire_0", SCR_partData.TIRE_SPIKED);
		PlayerPrefs.SetInt("vAccessory_0", SCR_partData.ACCESSORY_DASHWING);

		MKSingleton<MKPlayerPreferences>.Instance.Load();

		Assert.Equal(0, SCR_customVehicle.vTire[0]);
		Assert.Equal(0, SCR_customVehicle.vAccessory[0]);
	}
}
