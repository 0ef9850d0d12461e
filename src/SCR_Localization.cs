/// <summary>
/// Holds the text keys for the game's translated strings as compile-time string constants, and each
/// value is spelled the same as its identifier. The keys are grouped by prefix for the screen or
/// feature they label: store, general, my-kart, award, settings, results, race, parts, time trial,
/// first play, menu and rate-app. The struct has no instance fields, so callers read the keys as
/// SCR_Localization.NAME and never need an instance. C# copies const values into each caller at
/// compile time, so a changed value reaches other assemblies only after they are rebuilt.
/// </summary>
public struct SCR_Localization
{
	/// <summary>
	/// Three purchase outcome keys: cancelled, complete and failed. Each value equals its name, so
	/// renaming the identifier alone leaves the looked-up key unchanged.
	/// </summary>
	public const string STORE_LABEL_PURCHASE_CANCELLED_MESSAGE = "STORE_LABEL_PURCHASE_CANCELLED_MESSAGE";
	public const string STORE_LABEL_PURCHASE_COMPLETE_MESSAGE = "STORE_LABEL_PURCHASE_COMPLETE_MESSAGE";
	public const string STORE_LABEL_PURCHASE_FAILED_MESSAGE = "STORE_LABEL_PURCHASE_FAILED_MESSAGE";
	/// <summary>
	/// Store connection states: connecting, offline, failed to load, and an empty catalogue
	/// (NOTHING_AVAILABLE).
	/// </summary>
	public const string STORE_LABEL_CONNECTING = "STORE_LABEL_CONNECTING";
	public const string STORE_LABEL_OFFLINE_MESSAGE = "STORE_LABEL_OFFLINE_MESSAGE";
	public const string STORE_LABEL_FAILED_TO_LOAD = "STORE_LABEL_FAILED_TO_LOAD";
	public const string STORE_LABEL_NOTHING_AVAILABLE = "STORE_LABEL_NOTHING_AVAILABLE";
	/// <summary>
	/// Six store category keys: bodies, tires, accessories, characters, more coins and rocket
	/// boosts.
	/// </summary>
	public const string STORE_LABEL_CATEGORY_BODIES = "STORE_LABEL_CATEGORY_BODIES";
	public const string STORE_LABEL_CATEGORY_TIRES = "STORE_LABEL_CATEGORY_TIRES";
	public const string STORE_LABEL_CATEGORY_ACCESSORIES = "STORE_LABEL_CATEGORY_ACCESSORIES";
	public const string STORE_LABEL_CATEGORY_CHARACTERS = "STORE_LABEL_CATEGORY_CHARACTERS";
	public const string STORE_LABEL_CATEGORY_MORE_COINS = "STORE_LABEL_CATEGORY_MORE_COINS";
	public const string STORE_LABEL_CATEGORY_ROCKET_BOOSTS = "STORE_LABEL_CATEGORY_ROCKET_BOOSTS";
	/// <summary>
	/// OK is the only GENERAL_BUTTON key declared here; the rest of that group starts further down
	/// with SINGLEPLAYER.
	/// </summary>
	public const string GENERAL_BUTTON_OK = "GENERAL_BUTTON_OK";
	public const string MENU_LABEL_SELECT_CHARACTER = "MENU_LABEL_SELECT_CHARACTER";
	/// <summary>
	/// The restore outcome pair goes with GENERAL_BUTTON_RESTOREPURCHASES below: one key for
	/// success and one for failure.
	/// </summary>
	public const string STORE_LABEL_RESTORE_SUCCESS = "STORE_LABEL_RESTORE_SUCCESS";
	public const string STORE_LABEL_RESTORE_FAIL = "STORE_LABEL_RESTORE_FAIL";
	/// <summary>
	/// Three course themes: grassy, food and space.
	/// </summary>
	public const string GENERAL_COURSE_GRASSY = "GENERAL_COURSE_GRASSY";
	public const string GENERAL_COURSE_FOOD = "GENERAL_COURSE_FOOD";
	public const string GENERAL_COURSE_SPACE = "GENERAL_COURSE_SPACE";
	/// <summary>
	/// There are five character name keys, and each has a matching GENERAL_CHARACTER_QUOTE key with
	/// the same suffix. A new character needs both keys.
	/// </summary>
	public const string GENERAL_CHARACTER_NAME_RAPTORJESUS = "GENERAL_CHARACTER_NAME_RAPTORJESUS";
	public const string GENERAL_CHARACTER_NAME_TROLL = "GENERAL_CHARACTER_NAME_TROLL";
	public const string GENERAL_CHARACTER_NAME_COURAGEWOLF = "GENERAL_CHARACTER_NAME_COURAGEWOLF";
	public const string GENERAL_CHARACTER_NAME_BUSINESSCAT = "GENERAL_CHARACTER_NAME_BUSINESSCAT";
	public const string GENERAL_CHARACTER_NAME_CTHULHU = "GENERAL_CHARACTER_NAME_CTHULHU";
	/// <summary>
	/// The quote keys use the same five suffixes as the name keys above, in the same order.
	/// </summary>
	public const string GENERAL_CHARACTER_QUOTE_RAPTORJESUS = "GENERAL_CHARACTER_QUOTE_RAPTORJESUS";
	public const string GENERAL_CHARACTER_QUOTE_TROLL = "GENERAL_CHARACTER_QUOTE_TROLL";
	public const string GENERAL_CHARACTER_QUOTE_COURAGEWOLF = "GENERAL_CHARACTER_QUOTE_COURAGEWOLF";
	public const string GENERAL_CHARACTER_QUOTE_BUSINESSCAT = "GENERAL_CHARACTER_QUOTE_BUSINESSCAT";
	public const string GENERAL_CHARACTER_QUOTE_CTHULHU = "GENERAL_CHARACTER_QUOTE_CTHULHU";
	/// <summary>
	/// Five stat labels: top speed, acceleration, handling, boost and luck.
	/// </summary>
	public const string GENERAL_STAT_TOPSPEED = "GENERAL_STAT_TOPSPEED";
	public const string GENERAL_STAT_ACCELERATION = "GENERAL_STAT_ACCELERATION";
	public const string GENERAL_STAT_HANDLING = "GENERAL_STAT_HANDLING";
	public const string GENERAL_STAT_BOOST = "GENERAL_STAT_BOOST";
	public const string GENERAL_STAT_LUCK = "GENERAL_STAT_LUCK";
	/// <summary>
	/// Level labels are numbered 1 to 5, so five levels have a key; no key exists for level 0 or
	/// level 6.
	/// </summary>
	public const string MYKART_LABEL_LEVEL_1 = "MYKART_LABEL_LEVEL_1";
	public const string MYKART_LABEL_LEVEL_2 = "MYKART_LABEL_LEVEL_2";
	public const string MYKART_LABEL_LEVEL_3 = "MYKART_LABEL_LEVEL_3";
	public const string MYKART_LABEL_LEVEL_4 = "MYKART_LABEL_LEVEL_4";
	public const string MYKART_LABEL_LEVEL_5 = "MYKART_LABEL_LEVEL_5";
	/// <summary>
	/// Award keys cover the first three places, a FAIL result for any other outcome, and a
	/// bonus-coins line.
	/// </summary>
	public const string AWARD_LABEL_1ST = "AWARD_LABEL_1ST";
	public const string AWARD_LABEL_2ND = "AWARD_LABEL_2ND";
	public const string AWARD_LABEL_3RD = "AWARD_LABEL_3RD";
	public const string AWARD_LABEL_FAIL = "AWARD_LABEL_FAIL";
	public const string AWARD_LABEL_BONUSCOINS = "AWARD_LABEL_BONUSCOINS";
	/// <summary>
	/// The control-type options TILT and TOUCH appear under TITLE_TYPE, and the three sensitivity
	/// levels appear under TITLE_SENSITIVITY.
	/// </summary>
	public const string SETTINGS_CONTROL_TILT = "SETTINGS_CONTROL_TILT";
	public const string SETTINGS_CONTROL_TOUCH = "SETTINGS_CONTROL_TOUCH";
	public const string SETTINGS_CONTROL_TITLE_TYPE = "SETTINGS_CONTROL_TITLE_TYPE";
	public const string SETTINGS_CONTROL_TITLE_SENSITIVITY = "SETTINGS_CONTROL_TITLE_SENSITIVITY";
	/// <summary>
	/// Sensitivity has exactly three levels: low, medium and high.
	/// </summary>
	public const string SETTINGS_CONTROL_SENSITIVITY_LOW = "SETTINGS_CONTROL_SENSITIVITY_LOW";
	public const string SETTINGS_CONTROL_SENSITIVITY_MEDIUM = "SETTINGS_CONTROL_SENSITIVITY_MEDIUM";
	public const string SETTINGS_CONTROL_SENSITIVITY_HIGH = "SETTINGS_CONTROL_SENSITIVITY_HIGH";
	/// <summary>
	/// Sound effects and music each have a separate on and an off label rather than one toggle key.
	/// </summary>
	public const string SETTINGS_SOUND_FX_ON = "SETTINGS_SOUND_FX_ON";
	public const string SETTINGS_SOUND_FX_OFF = "SETTINGS_SOUND_FX_OFF";
	public const string SETTINGS_SOUND_MUSIC_ON = "SETTINGS_SOUND_MUSIC_ON";
	public const string SETTINGS_SOUND_MUSIC_OFF = "SETTINGS_SOUND_MUSIC_OFF";
	/// <summary>
	/// Main menu and mode buttons (single player, multiplayer, my kart, options), then the grand
	/// prix, versus and time trial modes.
	/// </summary>
	public const string GENERAL_BUTTON_SINGLEPLAYER = "GENERAL_BUTTON_SINGLEPLAYER";
	public const string GENERAL_BUTTON_MULTIPLAYER = "GENERAL_BUTTON_MULTIPLAYER";
	public const string GENERAL_BUTTON_MYKART = "GENERAL_BUTTON_MYKART";
	public const string GENERAL_BUTTON_OPTIONS = "GENERAL_BUTTON_OPTIONS";
	public const string GENERAL_BUTTON_GRANDPRIX = "GENERAL_BUTTON_GRANDPRIX";
	public const string GENERAL_BUTTON_VS = "GENERAL_BUTTON_VS";
	public const string GENERAL_BUTTON_TIMETRIAL = "GENERAL_BUTTON_TIMETRIAL";
	public const string GENERAL_BUTTON_CONTROLS = "GENERAL_BUTTON_CONTROLS";
	public const string GENERAL_BUTTON_SOUND = "GENERAL_BUTTON_SOUND";
	public const string GENERAL_BUTTON_SELECTANDGO = "GENERAL_BUTTON_SELECTANDGO";
	/// <summary>
	/// Shop and flow buttons: buy, more coins, go, continue, retry, quit, cancel and restore
	/// purchases.
	/// </summary>
	public const string GENERAL_BUTTON_BUY = "GENERAL_BUTTON_BUY";
	public const string GENERAL_BUTTON_MORECOINS = "GENERAL_BUTTON_MORECOINS";
	public const string GENERAL_BUTTON_GO = "GENERAL_BUTTON_GO";
	public const string GENERAL_BUTTON_CONTINUE = "GENERAL_BUTTON_CONTINUE";
	public const string GENERAL_BUTTON_RETRY = "GENERAL_BUTTON_RETRY";
	public const string GENERAL_BUTTON_QUIT = "GENERAL_BUTTON_QUIT";
	public const string GENERAL_BUTTON_CANCEL = "GENERAL_BUTTON_CANCEL";
	public const string GENERAL_BUTTON_RESTOREPURCHASES = "GENERAL_BUTTON_RESTOREPURCHASES";
	/// <summary>
	/// Results screen headings and column labels: position, player, time and points, plus a
	/// separate time-trial results title.
	/// </summary>
	public const string RESULTS_LABEL_RESULTS = "RESULTS_LABEL_RESULTS";
	public const string RESULTS_LABEL_GRANDPRIXSTANDINGS = "RESULTS_LABEL_GRANDPRIXSTANDINGS";
	public const string RESULTS_LABEL_POSITION = "RESULTS_LABEL_POSITION";
	public const string RESULTS_LABEL_PLAYER = "RESULTS_LABEL_PLAYER";
	public const string RESULTS_LABEL_TIME = "RESULTS_LABEL_TIME";
	public const string RESULTS_LABEL_POINTS = "RESULTS_LABEL_POINTS";
	public const string RESULTS_LABEL_TIMETRIALRESULTS = "RESULTS_LABEL_TIMETRIALRESULTS";
	/// <summary>
	/// Place labels run from 1ST to 8TH, so the results screen has a key for eight finishing
	/// positions; a ninth place has none.
	/// </summary>
	public const string RESULTS_LABEL_PLACE_1ST = "RESULTS_LABEL_PLACE_1ST";
	public const string RESULTS_LABEL_PLACE_2ND = "RESULTS_LABEL_PLACE_2ND";
	public const string RESULTS_LABEL_PLACE_3RD = "RESULTS_LABEL_PLACE_3RD";
	public const string RESULTS_LABEL_PLACE_4TH = "RESULTS_LABEL_PLACE_4TH";
	public const string RESULTS_LABEL_PLACE_5TH = "RESULTS_LABEL_PLACE_5TH";
	public const string RESULTS_LABEL_PLACE_6TH = "RESULTS_LABEL_PLACE_6TH";
	public const string RESULTS_LABEL_PLACE_7TH = "RESULTS_LABEL_PLACE_7TH";
	public const string RESULTS_LABEL_PLACE_8TH = "RESULTS_LABEL_PLACE_8TH";
	/// <summary>
	/// In-race overlay text: paused, lap, final lap, finish and new lap record.
	/// </summary>
	public const string RACE_LABEL_PAUSED = "RACE_LABEL_PAUSED";
	public const string RACE_LABEL_LAP = "RACE_LABEL_LAP";
	public const string RACE_LABEL_FINALLAP = "RACE_LABEL_FINALLAP";
	public const string RACE_LABEL_FINISH = "RACE_LABEL_FINISH";
	public const string RACE_LABEL_NEWLAPRECORD = "RACE_LABEL_NEWLAPRECORD";
	/// <summary>
	/// The four kart body name keys share their suffixes with the four VehicleType members:
	/// STANDARD, ICECREAM, SLIPPER and TANK.
	/// </summary>
	public const string PARTS_KART_NAME_STANDARD = "PARTS_KART_NAME_STANDARD";
	public const string PARTS_KART_NAME_ICECREAM = "PARTS_KART_NAME_ICECREAM";
	public const string PARTS_KART_NAME_SLIPPER = "PARTS_KART_NAME_SLIPPER";
	public const string PARTS_KART_NAME_TANK = "PARTS_KART_NAME_TANK";
	/// <summary>
	/// Each kart body has one description key with the same suffix as its name key.
	/// </summary>
	public const string PARTS_KART_DESCRIPTION_STANDARD = "PARTS_KART_DESCRIPTION_STANDARD";
	public const string PARTS_KART_DESCRIPTION_ICECREAM = "PARTS_KART_DESCRIPTION_ICECREAM";
	public const string PARTS_KART_DESCRIPTION_SLIPPER = "PARTS_KART_DESCRIPTION_SLIPPER";
	public const string PARTS_KART_DESCRIPTION_TANK = "PARTS_KART_DESCRIPTION_TANK";
	/// <summary>
	/// Four tire names with the suffixes standard, rounded, spiked and lumpy, each paired with a
	/// description key below.
	/// </summary>
	public const string PARTS_TIRE_NAME_STANDARD = "PARTS_TIRE_NAME_STANDARD";
	public const string PARTS_TIRE_NAME_ROUNDED = "PARTS_TIRE_NAME_ROUNDED";
	public const string PARTS_TIRE_NAME_SPIKED = "PARTS_TIRE_NAME_SPIKED";
	public const string PARTS_TIRE_NAME_LUMPY = "PARTS_TIRE_NAME_LUMPY";
	public const string PARTS_TIRE_DESCRIPTION_STANDARD = "PARTS_TIRE_DESCRIPTION_STANDARD";
	public const string PARTS_TIRE_DESCRIPTION_ROUNDED = "PARTS_TIRE_DESCRIPTION_ROUNDED";
	public const string PARTS_TIRE_DESCRIPTION_SPIKED = "PARTS_TIRE_DESCRIPTION_SPIKED";
	public const string PARTS_TIRE_DESCRIPTION_LUMPY = "PARTS_TIRE_DESCRIPTION_LUMPY";
	/// <summary>
	/// Accessory names include NONE, for the empty slot.
	/// </summary>
	public const string PARTS_ACCESSORY_NAME_NONE = "PARTS_ACCESSORY_NAME_NONE";
	public const string PARTS_ACCESSORY_NAME_GLIDEWING = "PARTS_ACCESSORY_NAME_GLIDEWING";
	public const string PARTS_ACCESSORY_NAME_DASHWING = "PARTS_ACCESSORY_NAME_DASHWING";
	public const string PARTS_ACCESSORY_NAME_LEFACEFACE = "PARTS_ACCESSORY_NAME_LEFACEFACE";
	/// <summary>
	/// Only the three real accessories have description keys; NONE has none.
	/// </summary>
	public const string PARTS_ACCESSORY_DESCRIPTION_GLIDEWING = "PARTS_ACCESSORY_DESCRIPTION_GLIDEWING";
	public const string PARTS_ACCESSORY_DESCRIPTION_DASHWING = "PARTS_ACCESSORY_DESCRIPTION_DASHWING";
	public const string PARTS_ACCESSORY_DESCRIPTION_LEFACEFACE = "PARTS_ACCESSORY_DESCRIPTION_LEFACEFACE";
	/// <summary>
	/// Time trial labels: best overall time, best lap time, the lap times list, the overall time
	/// and a new record notice.
	/// </summary>
	public const string TIMETRIAL_LABEL_BESTTIME = "TIMETRIAL_LABEL_BESTTIME";
	public const string TIMETRIAL_LABEL_BESTLAPTIME = "TIMETRIAL_LABEL_BESTLAPTIME";
	public const string TIMETRIAL_LABEL_LAPTIMES = "TIMETRIAL_LABEL_LAPTIMES";
	public const string TIMETRIAL_LABEL_OVERALLTIME = "TIMETRIAL_LABEL_OVERALLTIME";
	public const string TIMETRIAL_LABEL_NEWRECORD = "TIMETRIAL_LABEL_NEWRECORD";

	/// <summary>
	/// The upgrade step keys are numbered 0 to 2, so they name three steps; UPGRADED is a separate
	/// key for the finished state.
	/// </summary>
	public const string MYKART_UPGRADE_0 = "MYKART_UPGRADE_0";
	public const string MYKART_UPGRADE_1 = "MYKART_UPGRADE_1";
	public const string MYKART_UPGRADE_2 = "MYKART_UPGRADE_2";
	public const string MYKART_UPGRADE_UPGRADED = "MYKART_UPGRADE_UPGRADED";

	/// <summary>
	/// Store price and ownership labels. COINS follows a price number, and PURCHASEFOR is the label
	/// shown with that price (SCR_shop.DisplayItem).
	/// </summary>
	public const string STORE_LABEL_PURCHASEFOR = "STORE_LABEL_PURCHASEFOR";
	public const string STORE_LABEL_COINS = "STORE_LABEL_COINS";
	/// <summary>
	/// PURCHASED is the store's owned-item label, shown in place of a price.
	/// </summary>
	public const string STORE_LABEL_PURCHASED = "STORE_LABEL_PURCHASED";

	/// <summary>
	/// First-play hint keys for the start of a race, items, coins, obstacles and falling.
	/// </summary>
	public const string FIRSTPLAY_STARTRACE = "FIRSTPLAY_STARTRACE";
	public const string FIRSTPLAY_ITEM = "FIRSTPLAY_ITEM";
	public const string FIRSTPLAY_COIN = "FIRSTPLAY_COIN";
	public const string FIRSTPLAY_OBSTACLE = "FIRSTPLAY_OBSTACLE";
	/// <summary>
	/// The rocket boost and control hints are each split into two numbered keys, _1 and _2, that
	/// form two parts of one hint.
	/// </summary>
	public const string FIRSTPLAY_ROCKETBOOST_1 = "FIRSTPLAY_ROCKETBOOST_1";
	public const string FIRSTPLAY_ROCKETBOOST_2 = "FIRSTPLAY_ROCKETBOOST_2";
	public const string FIRSTPLAY_FALL = "FIRSTPLAY_FALL";
	public const string FIRSTPLAY_CONTROL_1 = "FIRSTPLAY_CONTROL_1";
	public const string FIRSTPLAY_CONTROL_2 = "FIRSTPLAY_CONTROL_2";
	/// <summary>
	/// The first-play menu hint also comes as two numbered parts.
	/// </summary>
	public const string FIRSTPLAY_MENU_1 = "FIRSTPLAY_MENU_1";
	public const string FIRSTPLAY_MENU_2 = "FIRSTPLAY_MENU_2";

	/// <summary>
	/// Menu screen titles: the game title, then the single player, options, controls, sound, time
	/// trial, multiplayer, cup, course and vehicle select screens.
	/// </summary>
	public const string MENU_TITLE_MEMEKART = "MENU_TITLE_MEMEKART";
	public const string MENU_TITLE_SINGLEPLAYER = "MENU_TITLE_SINGLEPLAYER";
	public const string MENU_TITLE_OPTIONS = "MENU_TITLE_OPTIONS";
	public const string MENU_TITLE_CONTROLS = "MENU_TITLE_CONTROLS";
	public const string MENU_TITLE_SOUND = "MENU_TITLE_SOUND";
	public const string MENU_TITLE_TIMETRIAL = "MENU_TITLE_TIMETRIAL";
	public const string MENU_TITLE_MULTIPLAYER = "MENU_TITLE_MULTIPLAYER";
	public const string MENU_TITLE_CUP = "MENU_TITLE_CUP";
	public const string MENU_TITLE_COURSE = "MENU_TITLE_COURSE";
	public const string MENU_TITLE_SELECTVEHICLE = "MENU_TITLE_SELECTVEHICLE";

	/// <summary>
	/// A difficulty heading and three levels: easy, normal and hard.
	/// </summary>
	public const string GENERAL_DIFFICULTY_TITLE = "GENERAL_DIFFICULTY_TITLE";
	public const string GENERAL_DIFFICULTY_EASY = "GENERAL_DIFFICULTY_EASY";
	public const string GENERAL_DIFFICULTY_NORMAL = "GENERAL_DIFFICULTY_NORMAL";
	public const string GENERAL_DIFFICULTY_HARD = "GENERAL_DIFFICULTY_HARD";

	/// <summary>
	/// Placeholder label for menu entries that cannot be opened yet.
	/// </summary>
	public const string MENU_LABEL_COMINGSOON = "MENU_LABEL_COMINGSOON";

	/// <summary>
	/// The rate-app prompt has a title, a message and three answers: OK, cancel and later.
	/// </summary>
	public const string RATE_APP_TITLE = "RATE_APP_TITLE";
	public const string RATE_APP_MESSAGE = "RATE_APP_MESSAGE";
	public const string RATE_APP_OK = "RATE_APP_OK";
	public const string RATE_APP_CANCEL = "RATE_APP_CANCEL";
	public const string RATE_APP_LATER = "RATE_APP_LATER";

	/// <summary>
	/// Title for the my-kart screen; its button label is GENERAL_BUTTON_MYKART.
	/// </summary>
	public const string MENU_TITLE_MYKART = "MENU_TITLE_MYKART";
	/// <summary>
	/// Store label for a product that is offline, separate from STORE_LABEL_OFFLINE_MESSAGE for the
	/// whole store.
	/// </summary>
	public const string STORE_LABEL_PRODUCTOFFLINE = "STORE_LABEL_PRODUCTOFFLINE";
}
