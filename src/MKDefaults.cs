/// <summary>
/// Constant defaults class.
/// </summary>
using UnityEngine;

/// <summary>
/// Holds only compile-time constants, which are read through the class name, so no instance of this
/// component is required to use them.
/// </summary>
public class MKDefaults : MonoBehaviour {
	public const string CONST_GAME_DATA_FILENAME = "GD.bake";

	public const int CONST_INITIAL_COINS = 850;  // By default, the player is given 850 coins to play with.
	public const int CONST_INITIAL_COINS_MULTIPLIER = 1;
	/// <summary>
	/// The starting nitro count of 4 sits one below this limit of 5.
	/// </summary>
	public const int CONST_NITRO_LIMIT = 5;
	public const int CONST_INITIAL_NITROS = 4;
	public const int CONST_PARTS_CATEGORIES = 4;

	/// <summary>
	/// The initially-owned values in this group and the two below are each 0 or 1, one constant per
	/// tire, accessory and character part.
	/// </summary>
	public const int CONST_PART_INITIALLY_OWNED_TIRE_STANDARD = 1;
	public const int CONST_PART_INITIALLY_OWNED_TIRE_ROUNDED = 1;
	public const int CONST_PART_INITIALLY_OWNED_TIRE_SPIKED = 0;
	public const int CONST_PART_INITIALLY_OWNED_TIRE_LUMPY = 0;

	public const int CONST_PART_INITIALLY_OWNED_ACCESSORY_NONE = 1;
	public const int CONST_PART_INITIALLY_OWNED_ACCESSORY_GLIDEWING = 1;
	public const int CONST_PART_INITIALLY_OWNED_ACCESSORY_LEFACEFACE = 0;
	public const int CONST_PART_INITIALLY_OWNED_ACCESSORY_DASHWING = 0;

	public const int CONST_PART_INITIALLY_OWNED_CHA_RAPTORJESUS = 1;
	public const int CONST_PART_INITIALLY_OWNED_CHA_TROLL = 1;
	public const int CONST_PART_INITIALLY_OWNED_CHA_COURAGEWOLF = 1;
	public const int CONST_PART_INITIALLY_OWNED_CHA_BUSINESSCAT = 0;
	public const int CONST_PART_INITIALLY_OWNED_CHA_CTHULHU = 0;

	public const int CONST_NUMBER_OF_TRACKS = 3;
	public const int CONST_NUMBER_OF_TIME_RECORDS = 3;

	/// <summary>
	/// The starting character, vehicle and course ids all point at index 0.
	/// </summary>
	public const int CONST_INITIAL_CHARACTER_ID = 0;
	public const int CONST_INITIAL_VEHICLE_ID = 0;
	public const int CONST_INITIAL_COURSE_ID = 0;

	public const int CONST_NUMBER_OF_FIRST_COIN_PURCHASES_TO_REGISTER = 5;

   	public const string CONST_BUNDLE_VERSION = "1.0.25";
}
