/*
 * Checks that a first launch writes the level saves and settings, that they survive a second
 * Scenes.Boot, and that a Level round-trips through the XML helpers while AP_Utilities reads
 * settings back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashAndSavesTests : GameTest {

	[Fact]
	public void FirstLaunchWritesSavesAndSettingsThenSplashFadesIntoMainMenu() {
		// Booting alone logs the analytics session start. One second in, the splash logo is fully
		// opaque, and by three seconds the main menu is up.
		Assert.Contains("[analytics] session started", Log.ToString());
		Do("wait 1");
		Assert.Equal("Splash", Scene);
		Assert.True(GameObject.Find("Logo").GetComponent<Image>().color.a >= 1);

		Do("wait 2");
		Assert.Equal("MainMenu", Scene);
		// Level 1 starts cleared in both the H and T sets, 10H is unlocked while 11H and 25T are
		// locked, and sound and music default on with pro off.
		Assert.True(Saved("level1H")._isCleared);
		Assert.True(Saved("level1T")._isCleared);
		Assert.False(Saved("level10H")._isLocked);
		Assert.True(Saved("level11H")._isLocked);
		Assert.True(Saved("level25T")._isLocked);
		Assert.False(Saved("level2H")._isCleared);
		Assert.True(AP_Utilities.GetBool(Globals.KEY_SOUND));
		Assert.True(AP_Utilities.GetBool(Globals.KEY_MUSIC));
		Assert.False(AP_Utilities.GetBool(Globals.KEY_IS_PRO_ACTIVE));
	}

	[Fact]
	public void LaterLaunchKeepsSavesAndSettings() {
		Do("wait 3");
		Save("level1H", new Level(true, false, 2, 28500));
		AP_Utilities.SetBool(Globals.KEY_SOUND, false);

		// A second Boot stands for a later launch, which must keep both the saved best and the
		// sound setting.
		Scenes.Boot();
		Do("wait 3");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(28500, Saved("level1H")._highscore);
		Assert.False(AP_Utilities.GetBool(Globals.KEY_SOUND));
	}

	[Fact]
	public void LevelRoundTripsThroughXmlAndSettingsDefaultToOff() {
		Save("level7H", new Level(true, true, 3, 31415));
		Level level = Saved("level7H");
		Assert.True(level._isCleared && level._isLocked);
		Assert.Equal(3, level._starsCollected);
		Assert.Equal(31415, level._highscore);

		// A key that was never written reads as false.
		Assert.False(AP_Utilities.GetBool("never set"));
		AP_Utilities.SetBool(Globals.KEY_MUSIC, true);
		Assert.True(AP_Utilities.GetBool(Globals.KEY_MUSIC));
		AP_Utilities.SetBool(Globals.KEY_MUSIC, false);
		Assert.False(AP_Utilities.GetBool(Globals.KEY_MUSIC));
	}
}
