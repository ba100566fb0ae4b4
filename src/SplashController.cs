/*
 * Runs the startup scene. Awake opens the analytics session. Start seeds saved defaults on the
 * first launch and begins loading the MainMenu scene in the background, held back from activating.
 * FadeIn then raises the background, logo and header from their starting alpha. It hands off to
 * FadeOut, which fades them back down and only then lets the loaded menu scene activate. The order
 * matters: _xmlUtils must be found before the first-launch setup uses it, and scene activation
 * waits on the end of the fade chain.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine.SceneManagement;

using UnityEngine;

using UnityEngine.UI;

using Analytics;

public class SplashController : MonoBehaviour {

	/// <summary>
	/// The background, logo and header fade together. All three take the background's color,
	/// including its RGB, at every step.
	/// </summary>
	public Image _bg;

	public Image _logo;

	public Text _header;

	/// <summary>
	/// Set in Start. FadeOut uses it to release the held scene switch.
	/// </summary>
	private AsyncOperation async;

	/// <summary>
	/// Serializes and stores the level records in FirstAppLaunchSetup.
	/// </summary>
	private XMLUtils _xmlUtils;

	/// <summary>
	/// Both keys go to StartSession in Awake, one for iOS and one for Android.
	/// </summary>
	private string _iosApiKey = "YOUR_IOS_FLURRY_API_KEY";

	private string _androidApiKey = "YOUR_ANDROID_FLURRY_API_KEY";



	/// <summary>
	/// Awake runs before any Start, so the analytics session is open before the setup and loading
	/// in Start. Log level All sends every analytics log message.
	/// </summary>
	void Awake () {		
		IAnalytics instance = Flurry.Instance;		
		instance.SetLogLevel (LogLevel.All);
		instance.StartSession (_iosApiKey, _androidApiKey); 			
	}

	void Start () {	

		// Each fade step runs once per frame, so this rate also sets how fast the fades run.
		Application.targetFrameRate = 60;

		// If the scene has no XMLUtils, this is null and the first-launch setup throws when it
		// serializes.
		_xmlUtils = FindObjectOfType<XMLUtils> ();

		// Runs before the scene load starts, so any default it seeds is saved before the menu
		// scene can read it.
		FirstAppLaunchSetup ();

		// Low priority gives background loading less main-thread time per frame, which leaves more
		// of each frame for the fade.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		async = SceneManager.LoadSceneAsync("MainMenu");
		// With activation held, the load stops short of completion. The menu scene does not
		// replace this one until FadeOut sets this back to true.
		async.allowSceneActivation = false;

		// The coroutine is started by name, so renaming FadeIn breaks this call silently.
		StartCoroutine ("FadeIn");
	}

	IEnumerator FadeIn(){

		// Short pause before the fade-in starts.
		yield return new WaitForSeconds (0.2f);
			
		// The background's alpha alone drives the fade for all three elements.
		float bgAlpha = _bg.color.a;		
		while(bgAlpha <= 1){

			// Each step waits for the end of a frame. From alpha 0, adding 0.05 per step passes 1
			// after about 21 steps, near 0.35 s at 60 fps.
			yield return new WaitForEndOfFrame();



			// Copies the background color each step and only changes its alpha before applying it
			// to all three.
			Color c = _bg.color;

			bgAlpha+= 0.05f;

			c.a = bgAlpha;

			_bg.color = c;

			_logo.color = c;

			_header.color = c;
		}

		// FadeOut starts only after the fade-in loop has finished.
		StartCoroutine ("FadeOut");
	}

	IEnumerator FadeOut(){
		// The full splash stays visible for one second before the fade-out.
		yield return new WaitForSeconds (1f);
		float bgAlpha = _bg.color.a;		
		// The loop stops once alpha drops below 0, about 21 frames after starting near 1.
		while(bgAlpha >= 0){

			yield return new WaitForEndOfFrame();



			Color c = _bg.color;

			bgAlpha -= 0.05f;

			c.a = bgAlpha;

			_bg.color = c;
		
			_logo.color = c;

			_header.color = c;
		}
		// The menu scene activates only after the fade-out, so the splash never cuts away halfway
		// through.
		async.allowSceneActivation = true;
	}

	/// <summary>
	/// Seeds saved data on a device where the launch flag reads false. It writes 25 level records
	/// for each of two character sets under their own keys, then turns off the pro flag and turns
	/// on sound and music.
	/// </summary>
	private void FirstAppLaunchSetup(){
		bool isAppNotLaunchedFirstTime = AP_Utilities.GetBool (Globals.KEY_IS_APP_NOT_LAUNCHED_FIRST_TIME);
		if (!isAppNotLaunchedFirstTime) {
			// The flag is saved before any level is written. If a write throws partway, the
			// remaining keys stay unwritten and this block does not run again on the next launch.
			AP_Utilities.SetBool (Globals.KEY_IS_APP_NOT_LAUNCHED_FIRST_TIME, true);

			// Level 1 of each set is the only record created with the first flag true.
			Level Level1Trump = new Level (true, false, 0, 0);
			// Levels 2 to 10 are created with both flags false.
			Level Level2Trump = new Level (false, false, 0, 0);
			Level Level3Trump = new Level (false, false, 0, 0);
			Level Level4Trump = new Level (false, false, 0, 0);
			Level Level5Trump = new Level (false, false, 0, 0);
			Level Level6Trump = new Level (false, false, 0, 0);
			Level Level7Trump = new Level (false, false, 0, 0);
			Level Level8Trump = new Level (false, false, 0, 0);
			Level Level9Trump = new Level (false, false, 0, 0);
			Level Level10Trump = new Level (false, false, 0, 0);

			// Levels 11 to 25 are created with the second flag true. Every record starts with both
			// numeric values at 0.
			Level Level11Trump = new Level (false, true, 0, 0);
			Level Level12Trump = new Level (false, true, 0, 0);
			Level Level13Trump = new Level (false, true, 0, 0);
			Level Level14Trump = new Level (false, true, 0, 0);
			Level Level15Trump = new Level (false, true, 0, 0);
			Level Level16Trump = new Level (false, true, 0, 0);
			Level Level17Trump = new Level (false, true, 0, 0);
			Level Level18Trump = new Level (false, true, 0, 0);
			Level Level19Trump = new Level (false, true, 0, 0);
			Level Level20Trump = new Level (false, true, 0, 0);
			Level Level21Trump = new Level (false, true, 0, 0);
			Level Level22Trump = new Level (false, true, 0, 0);
			Level Level23Trump = new Level (false, true, 0, 0);
			Level Level24Trump = new Level (false, true, 0, 0);
			Level Level25Trump = new Level (false, true, 0, 0);

			// The second set repeats the first set's pattern exactly.
			Level Level1Hillary = new Level (true, false, 0, 0);
			Level Level2Hillary = new Level (false, false, 0, 0);
			Level Level3Hillary = new Level (false, false, 0, 0);
			Level Level4Hillary = new Level (false, false, 0, 0);
			Level Level5Hillary = new Level (false, false, 0, 0);
			Level Level6Hillary = new Level (false, false, 0, 0);
			Level Level7Hillary = new Level (false, false, 0, 0);
			Level Level8Hillary = new Level (false, false, 0, 0);
			Level Level9Hillary = new Level (false, false, 0, 0);
			Level Level10Hillary = new Level (false, false, 0, 0);

			Level Level11Hillary = new Level (false, true, 0, 0);
			Level Level12Hillary = new Level (false, true, 0, 0);
			Level Level13Hillary = new Level (false, true, 0, 0);
			Level Level14Hillary = new Level (false, true, 0, 0);
			Level Level15Hillary = new Level (false, true, 0, 0);
			Level Level16Hillary = new Level (false, true, 0, 0);
			Level Level17Hillary = new Level (false, true, 0, 0);
			Level Level18Hillary = new Level (false, true, 0, 0);
			Level Level19Hillary = new Level (false, true, 0, 0);
			Level Level20Hillary = new Level (false, true, 0, 0);
			Level Level21Hillary = new Level (false, true, 0, 0);
			Level Level22Hillary = new Level (false, true, 0, 0);
			Level Level23Hillary = new Level (false, true, 0, 0);
			Level Level24Hillary = new Level (false, true, 0, 0);
			Level Level25Hillary = new Level (false, true, 0, 0);

			//TRUMP 

			string xmlString = _xmlUtils.SerializeObject(Level1Trump);
			// Each record is serialized to an XML string and stored under the key with the same
			// level number. A mismatch between object and key would save one level's record under
			// another level's key.
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_1_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level2Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_2_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level3Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_3_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level4Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_4_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level5Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_5_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level6Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_6_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level7Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_7_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level8Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_8_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level9Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_9_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level10Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_10_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level11Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_11_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level12Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_12_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level13Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_13_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level14Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_14_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level15Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_15_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level16Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_16_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level17Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_17_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level18Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_18_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level19Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_19_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level20Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_20_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level21Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_21_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level22Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_22_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level23Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_23_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level24Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_24_TRUMP, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level25Trump);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_25_TRUMP, xmlString);


			//HILLARY

			xmlString = _xmlUtils.SerializeObject(Level1Hillary);
			// The second set's records are stored under their own keys, so progress in one set
			// does not overwrite the other.
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_1_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level2Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_2_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level3Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_3_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level4Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_4_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level5Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_5_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level6Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_6_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level7Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_7_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level8Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_8_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level9Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_9_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level10Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_10_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level11Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_11_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level12Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_12_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level13Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_13_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level14Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_14_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level15Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_15_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level16Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_16_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level17Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_17_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level18Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_18_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level19Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_19_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level20Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_20_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level21Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_21_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level22Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_22_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level23Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_23_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level24Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_24_HILLARY, xmlString);

			xmlString = _xmlUtils.SerializeObject(Level25Hillary);
			_xmlUtils.CreateXML (Globals.KEY_LEVEL_25_HILLARY, xmlString);

			// Default settings for a first launch: the pro flag is off, and sound and music are
			// on, as checked by SoundController.
			AP_Utilities.SetBool (Globals.KEY_IS_PRO_ACTIVE, false);

			AP_Utilities.SetBool (Globals.KEY_SOUND, true);

			AP_Utilities.SetBool (Globals.KEY_MUSIC, true);

		}
	}
}
