/*
 * Holds game-wide constants and shared state as static members, so any code reads them through the
 * class name without an instance. It defines string keys for a pro flag, first launch, sound,
 * music and each of 25 levels in two parallel sets. Each set of level keys is gathered into an
 * ordered list indexed by level minus one. It also fixes two score thresholds per level for star
 * ratings, three writable flags used as global state, and identifier strings for a full version,
 * fullscreen ads and an Android key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Globals {
	public static readonly string KEY_IS_PRO_ACTIVE = "isproactive";

	/// <summary>
	/// Keys in the T set follow the pattern "level" + number + "T", and only the final letter
	/// separates them from the H set below, so level 3 gives "level3T" here and "level3H" there.
	/// </summary>
	public static readonly string KEY_LEVEL_1_TRUMP = "level1T";
	public static readonly string KEY_LEVEL_2_TRUMP = "level2T";
	public static readonly string KEY_LEVEL_3_TRUMP = "level3T";
	public static readonly string KEY_LEVEL_4_TRUMP = "level4T";
	public static readonly string KEY_LEVEL_5_TRUMP = "level5T";
	public static readonly string KEY_LEVEL_6_TRUMP = "level6T";
	public static readonly string KEY_LEVEL_7_TRUMP = "level7T";
	public static readonly string KEY_LEVEL_8_TRUMP = "level8T";
	public static readonly string KEY_LEVEL_9_TRUMP = "level9T";
	public static readonly string KEY_LEVEL_10_TRUMP = "level10T";
	public static readonly string KEY_LEVEL_11_TRUMP = "level11T";
	public static readonly string KEY_LEVEL_12_TRUMP = "level12T";
	public static readonly string KEY_LEVEL_13_TRUMP = "level13T";
	public static readonly string KEY_LEVEL_14_TRUMP = "level14T";
	public static readonly string KEY_LEVEL_15_TRUMP = "level15T";
	public static readonly string KEY_LEVEL_16_TRUMP = "level16T";
	public static readonly string KEY_LEVEL_17_TRUMP = "level17T";
	public static readonly string KEY_LEVEL_18_TRUMP = "level18T";
	public static readonly string KEY_LEVEL_19_TRUMP = "level19T";
	public static readonly string KEY_LEVEL_20_TRUMP = "level20T";
	public static readonly string KEY_LEVEL_21_TRUMP = "level21T";
	public static readonly string KEY_LEVEL_22_TRUMP = "level22T";
	public static readonly string KEY_LEVEL_23_TRUMP = "level23T";
	public static readonly string KEY_LEVEL_24_TRUMP = "level24T";
	public static readonly string KEY_LEVEL_25_TRUMP = "level25T";

	/// <summary>
	/// The H set mirrors the T set one for one, from "level1H" to "level25H"; keep both sets the
	/// same length, since each feeds a list of 25 entries.
	/// </summary>
	public static readonly string KEY_LEVEL_1_HILLARY = "level1H";
	public static readonly string KEY_LEVEL_2_HILLARY = "level2H";
	public static readonly string KEY_LEVEL_3_HILLARY = "level3H";
	public static readonly string KEY_LEVEL_4_HILLARY = "level4H";
	public static readonly string KEY_LEVEL_5_HILLARY = "level5H";
	public static readonly string KEY_LEVEL_6_HILLARY = "level6H";
	public static readonly string KEY_LEVEL_7_HILLARY = "level7H";
	public static readonly string KEY_LEVEL_8_HILLARY = "level8H";
	public static readonly string KEY_LEVEL_9_HILLARY = "level9H";
	public static readonly string KEY_LEVEL_10_HILLARY = "level10H";

	public static readonly string KEY_LEVEL_11_HILLARY = "level11H";
	public static readonly string KEY_LEVEL_12_HILLARY = "level12H";
	public static readonly string KEY_LEVEL_13_HILLARY = "level13H";
	public static readonly string KEY_LEVEL_14_HILLARY = "level14H";
	public static readonly string KEY_LEVEL_15_HILLARY = "level15H";
	public static readonly string KEY_LEVEL_16_HILLARY = "level16H";
	public static readonly string KEY_LEVEL_17_HILLARY = "level17H";
	public static readonly string KEY_LEVEL_18_HILLARY = "level18H";
	public static readonly string KEY_LEVEL_19_HILLARY = "level19H";
	public static readonly string KEY_LEVEL_20_HILLARY = "level20H";

	public static readonly string KEY_LEVEL_21_HILLARY = "level21H";
	public static readonly string KEY_LEVEL_22_HILLARY = "level22H";
	public static readonly string KEY_LEVEL_23_HILLARY = "level23H";
	public static readonly string KEY_LEVEL_24_HILLARY = "level24H";
	public static readonly string KEY_LEVEL_25_HILLARY = "level25H";

	/// <summary>
	/// Static field initializers run in the order they are written, so every key above is already
	/// assigned when this list is built; a key declared below the list would leave null in its
	/// slot. Entry i holds the key for level i + 1, e.g. index 0 is KEY_LEVEL_1_TRUMP and index 24
	/// is KEY_LEVEL_25_TRUMP. The field is not readonly and the list is mutable, so a change made
	/// through it is seen by every caller.
	/// </summary>
	public static List<string> LIST_KEYS_TRUMP_LEVELS = new List<string>(new string[]{KEY_LEVEL_1_TRUMP, 
																					KEY_LEVEL_2_TRUMP, 
																					KEY_LEVEL_3_TRUMP,
																					KEY_LEVEL_4_TRUMP,
																					KEY_LEVEL_5_TRUMP,
																					KEY_LEVEL_6_TRUMP,
																					KEY_LEVEL_7_TRUMP,
																					KEY_LEVEL_8_TRUMP,
																					KEY_LEVEL_9_TRUMP,
																					KEY_LEVEL_10_TRUMP,
																					KEY_LEVEL_11_TRUMP,
																					KEY_LEVEL_12_TRUMP,
																					KEY_LEVEL_13_TRUMP,
																					KEY_LEVEL_14_TRUMP,
																					KEY_LEVEL_15_TRUMP,
																					KEY_LEVEL_16_TRUMP,
																					KEY_LEVEL_17_TRUMP,
																					KEY_LEVEL_18_TRUMP,
																					KEY_LEVEL_19_TRUMP,
																					KEY_LEVEL_20_TRUMP,
																					KEY_LEVEL_21_TRUMP,
																					KEY_LEVEL_22_TRUMP,
																					KEY_LEVEL_23_TRUMP,
																					KEY_LEVEL_24_TRUMP,
																					KEY_LEVEL_25_TRUMP});

	/// <summary>
	/// Built the same way and in the same order as the T list, so one index picks the same level in
	/// both lists, e.g. index 9 is level 10 in each.
	/// </summary>
	public static List<string> LIST_KEYS_HILLARY_LEVELS = new List<string>(new string[]{KEY_LEVEL_1_HILLARY, 
																						KEY_LEVEL_2_HILLARY, 
																						KEY_LEVEL_3_HILLARY,
																						KEY_LEVEL_4_HILLARY,
																						KEY_LEVEL_5_HILLARY,
																						KEY_LEVEL_6_HILLARY,
																						KEY_LEVEL_7_HILLARY,
																						KEY_LEVEL_8_HILLARY,
																						KEY_LEVEL_9_HILLARY,
																						KEY_LEVEL_10_HILLARY,
																						KEY_LEVEL_11_HILLARY,
																						KEY_LEVEL_12_HILLARY,
																						KEY_LEVEL_13_HILLARY,
																						KEY_LEVEL_14_HILLARY,
																						KEY_LEVEL_15_HILLARY,
																						KEY_LEVEL_16_HILLARY,
																						KEY_LEVEL_17_HILLARY,
																						KEY_LEVEL_18_HILLARY,
																						KEY_LEVEL_19_HILLARY,
																						KEY_LEVEL_20_HILLARY,
																						KEY_LEVEL_21_HILLARY,
																						KEY_LEVEL_22_HILLARY,
																						KEY_LEVEL_23_HILLARY,
																						KEY_LEVEL_24_HILLARY,
																						KEY_LEVEL_25_HILLARY});

	public static readonly string KEY_IS_APP_NOT_LAUNCHED_FIRST_TIME = "isappnotlaunchedfirsttime";
	
	/// <summary>
	/// Matches the 25 entries in each key list and the 25 threshold pairs below; these are separate
	/// declarations, so adding a level means updating every one of them together.
	/// </summary>
	public static readonly int TOTAL_NUMBER_OF_LEVELS = 25;
	
	public static readonly string KEY_SOUND = "keysound";
	public static readonly string KEY_MUSIC = "keymusic";
	
	/**
	 * Number of stars given based on highscore and preset thresholds.
	 * */
	
	public static readonly int LEVEL_1_3_STARS_SCORE = 31000;
	/// <summary>
	/// Each level has a pair of thresholds in which the 3-star value is above the 2-star value; for
	/// level 1 they are 31000 and 28000, 3000 apart, the gap most levels use. The pairs do not rise
	/// with level number, e.g. level 13 needs only 27000 for three stars while level 23 needs
	/// 138000.
	/// </summary>
	public static readonly int LEVEL_1_2_STARS_SCORE = 28000;
	
	public static readonly int LEVEL_2_3_STARS_SCORE = 36000;
	public static readonly int LEVEL_2_2_STARS_SCORE = 33000;
	
	public static readonly int LEVEL_3_3_STARS_SCORE = 49000;
	public static readonly int LEVEL_3_2_STARS_SCORE = 46000;

	public static readonly int LEVEL_4_3_STARS_SCORE = 42000;
	public static readonly int LEVEL_4_2_STARS_SCORE = 39000;
	
	public static readonly int LEVEL_5_3_STARS_SCORE = 33000;
	public static readonly int LEVEL_5_2_STARS_SCORE = 30000;
	
	public static readonly int LEVEL_6_3_STARS_SCORE = 56000;
	public static readonly int LEVEL_6_2_STARS_SCORE = 53000;
	
	public static readonly int LEVEL_7_3_STARS_SCORE = 46000;
	public static readonly int LEVEL_7_2_STARS_SCORE = 43000;
	
	public static readonly int LEVEL_8_3_STARS_SCORE = 52000;
	public static readonly int LEVEL_8_2_STARS_SCORE = 49000;
	
	public static readonly int LEVEL_9_3_STARS_SCORE = 58000;
	public static readonly int LEVEL_9_2_STARS_SCORE = 55000;
	
	public static readonly int LEVEL_10_3_STARS_SCORE = 42000;
	public static readonly int LEVEL_10_2_STARS_SCORE = 39000;
	
	public static readonly int LEVEL_11_3_STARS_SCORE = 58000;
	public static readonly int LEVEL_11_2_STARS_SCORE = 55000;
	
	public static readonly int LEVEL_12_3_STARS_SCORE = 45000;
	public static readonly int LEVEL_12_2_STARS_SCORE = 42000;
	
	public static readonly int LEVEL_13_3_STARS_SCORE = 27000;
	public static readonly int LEVEL_13_2_STARS_SCORE = 24000;
	
	public static readonly int LEVEL_14_3_STARS_SCORE = 52000;
	public static readonly int LEVEL_14_2_STARS_SCORE = 49000;
	
	public static readonly int LEVEL_15_3_STARS_SCORE = 61000;
	public static readonly int LEVEL_15_2_STARS_SCORE = 58000;
	
	public static readonly int LEVEL_16_3_STARS_SCORE = 80000;
	public static readonly int LEVEL_16_2_STARS_SCORE = 77000;
	
	public static readonly int LEVEL_17_3_STARS_SCORE = 53000;
	public static readonly int LEVEL_17_2_STARS_SCORE = 50000;
	
	public static readonly int LEVEL_18_3_STARS_SCORE = 95000;
	public static readonly int LEVEL_18_2_STARS_SCORE = 92000;
	
	public static readonly int LEVEL_19_3_STARS_SCORE = 66000;
	public static readonly int LEVEL_19_2_STARS_SCORE = 63000;
	
	public static readonly int LEVEL_20_3_STARS_SCORE = 87000;
	public static readonly int LEVEL_20_2_STARS_SCORE = 84000;

	public static readonly int LEVEL_21_3_STARS_SCORE = 88000;
	public static readonly int LEVEL_21_2_STARS_SCORE = 85000;

	public static readonly int LEVEL_22_3_STARS_SCORE = 108000;
	public static readonly int LEVEL_22_2_STARS_SCORE = 105000;
	
	public static readonly int LEVEL_23_3_STARS_SCORE = 138000;
	public static readonly int LEVEL_23_2_STARS_SCORE = 135000;
	
	/// <summary>
	/// Levels 24 and 25 break the usual 3000 gap: this pair is 2000 apart (80000 and 78000), and
	/// level 25's pair is only 1000 apart (50000 and 49000).
	/// </summary>
	public static readonly int LEVEL_24_3_STARS_SCORE = 80000;
	public static readonly int LEVEL_24_2_STARS_SCORE = 78000;
	
	public static readonly int LEVEL_25_3_STARS_SCORE = 50000;
	public static readonly int LEVEL_25_2_STARS_SCORE = 49000;
	
	/// <summary>
	/// These three flags are static and writable, so one value is shared by all code that touches
	/// Globals and is not tied to any instance or scene; READY_TO_SHOOT and TUTORIAL_IN_PROGRESS
	/// start false and JUST_LAUNCHED starts true.
	/// </summary>
	public static bool READY_TO_SHOOT = false;
	public static bool JUST_LAUNCHED = true;
	public static bool TUTORIAL_IN_PROGRESS = false;

	/// <summary>
	/// These identifiers are readonly strings fixed once the type is initialized, with one ad
	/// identifier per platform, so calling code must choose between the Android and iOS values.
	/// </summary>
	public static readonly string FULL_VERSION_ID = "com.lorberel.angrypoliticians.fullversion";
	public static readonly string FULLSCREEN_AD_ID_ANDROID = "YOUR_ANDROID_AD_APP_ID";
	public static readonly string FULLSCREEN_AD_ID_IOS = "YOUR_IOS_AD_APP_ID";

	public static readonly string ANDROID_API_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

}
