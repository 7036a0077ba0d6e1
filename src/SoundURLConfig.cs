/*
 * Holds the relative paths of the game's sound and music assets as public string fields on one
 * shared, lazily built instance. Callers read a path through Instance. Because every field is
 * public and writable, a path changed on that instance is seen by all later readers until the
 * setter replaces the instance or it is rebuilt. Most entries are fixed paths under a sounds
 * folder ending in .mp3; one is a format pattern, and several are lists that start with no
 * entries.
 */
using System.Collections.Generic;

public class SoundURLConfig
{
	/// <summary>
	/// Backing field for Instance. It stays null until the first read of Instance or an assignment
	/// through the setter, and the finalizer may reset it to null.
	/// </summary>
	private static SoundURLConfig _instance;

	public static SoundURLConfig Instance
	{
		get
		{
			// The first read builds an instance with every field at its declared default. Later
			// reads return that same object, so edits made through it persist for all callers.
			if (_instance == null)
			{
				_instance = new SoundURLConfig();
			}
			return _instance;
		}
		set
		{
			// Replacing the shared instance swaps every path at once for code that reads Instance
			// afterward, while code still holding the old reference keeps the old values.
			// Assigning null makes the next read build a fresh default instance.
			_instance = value;
		}
	}

	/// <summary>
	/// Clears the shared reference when the current shared instance is finalized. The next read of Instance then
	/// builds a new one with default paths.
	/// </summary>
	~SoundURLConfig()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// The trivia countdown runs three, two, one, then go, with each step in its own file, so
	/// callers pick the field that matches the current count.
	/// </summary>
	public string TRIVIA_CUTDOWN_NUM_3 = "sounds/countdown_3.mp3";

	public string TRIVIA_CUTDOWN_NUM_2 = "sounds/countdown_2.mp3";

	public string TRIVIA_CUTDOWN_NUM_1 = "sounds/countdown_1.mp3";

	public string TRIVIA_CUTDOWN_GO = "sounds/countdown_go.mp3";

	public string TRIVIA_CORRECT_1 = "sounds/correct01.mp3";

	public string TRIVIA_INCORRECT = "sounds/incorrect.mp3";

	/// <summary>
	/// Starts with no entries, so code that reads tracks from it by index must fill it or check
	/// Count first; otherwise the indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public List<string> BGM = new List<string>();

	public string POP_UPS_PATH = "sounds/pop_up.mp3";

	public string BUTTON_CLICK_PATH = "sounds/button_click.mp3";

	public string POSITIVE = "sounds/dig_success.mp3";

	/// <summary>
	/// WARNING and FAIL default to the same file but are separate fields, so reassigning one leaves
	/// the other on the old path.
	/// </summary>
	public string WARNING = "sounds/fail.mp3";

	public string ERROR = "sounds/cannot_dig_or_thorw.mp3";

	public string FOUNTAIN = "sounds/fountain.mp3";

	public string INTO_BAG = "sounds/into_bag.mp3";

	public string ARRIVE_THE_DESTINATION = "sounds/arrive_the_destination.mp3";

	public string FAIL = "sounds/fail.mp3";

	public string FARM_WHILIGIG = "sounds/farm_whiligig.mp3";

	public string SHOWROOM_WHIRLIGIG = "sounds/showroom_whirligig.mp3";

	public string TIME_COUNT_DOWN = "sounds/time_count_down.mp3";

	public string DRINK_JUICE = "sounds/drink_juice.mp3";

	public string FALL_DOWN = "sounds/fall_down.mp3";

	/// <summary>
	/// Format pattern rather than a finished path. For example, string.Format(ZENRETEC_WALK, 2) gives
	/// "sounds/walk_2.mp3".
	/// </summary>
	public string ZENRETEC_WALK = "sounds/walk_{0}.mp3";

	public string WALK_FAST = "sounds/walk_fast.mp3";

	public string JUMP = "sounds/jump.mp3";

	public string NO_POWER = "sounds/no_power.mp3";

	public string POWER_FULL = "sounds/power_full.mp3";

	public string SHORTCUT = "sounds/shortcut.mp3";

	public string NORMAL = "sounds/text.mp3";

	public string VOICE = "sounds/voice.mp3";

	public string SYSTEM_MESSAGE = "sounds/system.mp3";

	/// <summary>
	/// Although grouped with the chat sounds, this default points into the BR folder.
	/// </summary>
	public string CHAT_TAB_BTN = "sounds/BR/tab_button_effect.mp3";

	public string PLANT_SUCCESS = "sounds/plant_success.mp3";

	public string PLANT_DIG = "sounds/plant_dig.mp3";

	public string PLANT_HARVEST = "sounds/plant_harvest.mp3";

	public string PLANTING = "sounds/planting.mp3";

	public string PLANT_PARTICLE = "sounds/particle.mp3";

	public string PLANT_TOO_FAR = "sounds/plant_too_far.mp3";

	public string DIG_NORMAL = "sounds/dig_normol.mp3";

	public string THROW_CHUNK = "sounds/green.mp3";

	public string PLAY_SLIDE = "sounds/slide.mp3";

	public string PLAY_TRAMPOLINE = "sounds/trampoline.mp3";

	public string PLAY_SWING = "sounds/swing.mp3";

	public string PLAY_CARROUSEL_WHIRLIGIG = "sounds/carrousel-whirligig.mp3";

	public string PLAY_HOT_AIR_BALLON = "sounds/balloon_run.mp3";

	public string CHOOSE_ANSWER = "sounds/choose_answer.mp3";

	public string ANSWER_RIGHT = "sounds/answer_right.mp3";

	public string NOT_ENOUGH_ENERGY = "sounds/energy_shortage.mp3";

	public string JUICER_RUN = "sounds/juicer_run.mp3";

	public string JUICER_START = "sounds/juicer_start.mp3";

	public string PIRATE_SWORD_ATTACK = "";

	public string PIRATE_ATTACK_ZENRETEC = "";

	public string PIRATE_RECIEVE_HURT = "";

	public string NORMERA_PIRATE = "";

	public string ZENRETEC_RECIEVE_HURT = "";

	/// <summary>
	/// Defaults to the same path as CTF_WEAPONHIT_BIGFRUIT01, but changing either field does not
	/// affect the other.
	/// </summary>
	public string WEAPON_HIT_BIG_FRUIT = "sounds/pirate/weaponHit_bigFruit01.mp3";

	public string PIRATE_JUMP_FAILL = "";

	public string TUTORIAL_BELLALARM = "sounds/tutorial/bellAlarm.mp3";

	public string TUTORIAL_CATAPULTLOAD = "sounds/tutorial/catapultLoad.mp3";

	public string TUTORIAL_CATAPULTFIRE = "sounds/tutorial/catapultFire.mp3";

	public string TUTORIAL_VOICEFIRE = "sounds/tutorial/voiceFire.mp3";

	public string TUTORIAL_BOMBFLYING = "sounds/tutorial/bombFlying.mp3";

	public string TUTORIAL_TUTORIALBGM = "sounds/tutorial/tutorialBGM.mp3";

	public string TUTORIAL_TORCH_BURNING = "";

	public string TUTORIAL_FUSES = "";

	public string TUTORIAL_CANNON_FIRE = "";

	public string TUTORIAL_SHELL_FLYING = "";

	public string TUTORIAL_SHELL_DOWN = "";

	public string TUTORIAL_EXPLOSION = "";

	public string TUTORIAL_THROW_UP = "";

	public string TUTORIAL_THROW_DOWN = "";

	public string TUTORIAL_FIREBALLOON = "";

	public string TUTORIAL_CHEERING = "";

	public string TUTORIAL_FIREWORKSHOW = "";

	public string TUTORIAL_CHARGE = "";

	/// <summary>
	/// These voice lists start empty, like BGM, so entries must be added before any lookup by
	/// index.
	/// </summary>
	public List<string> TUTORIAL_VOICE_ZENRETEC = new List<string>();

	public List<string> TUTORIAL_VOICE_PIRATE = new List<string>();

	public List<string> TUTORIAL_VOICE_QUARTERMASTER = new List<string>();

	public List<string> TUTORIAL_VOICE_COMMANDER = new List<string>();

	public List<string> TUTORIAL_VOICE_SYSTEM = new List<string>();

	/// <summary>
	/// Storyboard music sits in a nested bgm folder, unlike effect sounds, which sit directly in
	/// their category folder.
	/// </summary>
	public string STORYBOARD_BGM1 = "sounds/StoryBoard/bgm/fun-guitar-and-ukulele-full.mp3";

	public string STORYBOARD_BGM2 = "sounds/StoryBoard/bgm/dark-skies-of-doom.mp3";

	public string STORYBOARD_BGM3 = "sounds/StoryBoard/bgm/long-shot-winner.mp3";

	public string CTF_END = "sounds/CTF/CTF_End.mp3";

	public string CTF_PLAYER_DEAD = "sounds/CTF/Dead.mp3";

	public string CTF_PICKUP_EFFECT = "sounds/CTF/PickUp_Effect.mp3";

	public string CTF_SCORE = "sounds/CTF/Score.mp3";

	public string CTF_WEAPONFIRE_FRUIT = "sounds/pirate/weaponFire_fruit.mp3";

	public string CTF_WEAPONHIT_BIGFRUIT01 = "sounds/pirate/weaponHit_bigFruit01.mp3";

	public string CTF_WEAPONHIT_BIGFRUIT02 = "sounds/pirate/weaponHit_bigFruit02.mp3";

	public string CTF_WEAPONHIT_SMALLFRUIT01 = "sounds/pirate/weaponHit_smallFruit01.mp3";

	public string CTF_WEAPONHIT_SMALLFRUIT02 = "sounds/pirate/weaponHit_smallFruit02.mp3";

	public string BR_HEAL_BUFF_EFFECT = "sounds/BR/heal_buff_effect.mp3";

	public string BR_LOBBY_WHITE_NOISES = "sounds/BR/lobby_white_noises.mp3";

	public string BR_RUN_EFFECT = "sounds/BR/run_effect.mp3";

	public string BR_WATER_1 = "sounds/BR/water_1.mp3";

	public string BR_WATER_2 = "sounds/BR/water_2.mp3";

	public string BR_WATER_3 = "sounds/BR/water_3.mp3";

	public string BR_WATER_4 = "sounds/BR/water_4.mp3";

	/// <summary>
	/// Defaults to the same file as BR_LOBBY_WHITE_NOISES. The two fields are independent, so
	/// editing one does not update the other.
	/// </summary>
	public string BATTLEROYALE_LOBBY_BGM = "sounds/BR/lobby_white_noises.mp3";

	public string BATTLEROYALE_OPEN_BACKPACK_BTN_BGM = "sounds/BR/inventory_open.mp3";

	public string BATTLEROYALE_PICKUP_ITEM_BGM = "sounds/BR/pickup_effect.mp3";

	public string BATTLEROYALE_OPEN_CHEST_BTN_BGM = "sounds/BR/chest_open.mp3";

	public string BATTLEROYALE_CLOSE_CHEST_BTN_BGM = "sounds/BR/chest_close.mp3";

	public string BATTLEROYALE_AIRFLOW = "sounds/BR/airflow.mp3";

	public string BATTLEROYALE_PARACHUTE_OPEN_IDLE = "sounds/BR/parachute_open_idle.mp3";

	public string BATTLEROYALE_PARACHUTE_CLOSE = "sounds/BR/parachute_close.mp3";

	/// <summary>
	/// The four toast severities map to colour-named files in the BR folder. The root-level
	/// green.mp3 used by THROW_CHUNK is a different path.
	/// </summary>
	public string BATTLEROYALE_TOAST_TIPS_NORMAL = "sounds/BR/blue.mp3";

	public string BATTLEROYALE_TOAST_TIPS_POSITIVE = "sounds/BR/green.mp3";

	public string BATTLEROYALE_TOAST_TIPS_WARNING = "sounds/BR/yellow.mp3";

	public string BATTLEROYALE_TOAST_TIPS_ERROR = "sounds/BR/red.mp3";

	/// <summary>
	/// The three athletics entries have no sounds prefix and no file extension, so whatever loads
	/// them must accept paths in that form rather than .mp3 file names.
	/// </summary>
	public string ATHLETICS_RUN_BGM = "AthleticsAudio/Race_BGM";

	public string ATHLETICS_READY_NOTICE = "AthleticsAudio/ReadyNotice_SFX";

	public string ATHLETICS_SET_SFX = "AthleticsAudio/Set_SFX";

	public string WATER_JOIN = "sounds/Water/water_join_01.mp3";

	public string WATER_OUT = "sounds/Water/water_out_01.mp3";

	public string WATER_SWIMMING = "sounds/Water/water_swimming_01.mp3";

	public string WATER_IDLE = "sounds/Water/water_idle_01.mp3";

	/// <summary>
	/// The daily bonus sounds share one folder, and the tick file uses a numbered name instead of
	/// the dailybonus_ prefix.
	/// </summary>
	public string DailyBonus_spinBtn = "sounds/dailybonus/dailybonus_spinBtn.mp3";

	public string DailyBonus_rotating = "sounds/dailybonus/dailybonus_rotating.mp3";

	public string DailyBonus_prize = "sounds/dailybonus/dailybonus_prize.mp3";

	public string DailyBonus_tick = "sounds/dailybonus/tick_01.mp3";
}
