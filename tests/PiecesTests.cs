/*
 * Checks the parts of level 1 one at a time: character health and removal, enemy scoring, the
 * bomb's blast, cannon aiming, the scrolling background, the sound controller's settings and the
 * Google store purchase path. Most tests inject collisions with "hit <a> <b> <damage>" and advance
 * time with "wait". They then read object presence through GameObject.Find, the Engine's object
 * list and the captured log.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class PiecesTests : GameTest {

	[Fact]
	public void CharactersTakeDamageAndGoOnBoundaryLowHealthOrEightSecondsAfterLaunch() {
		StartLevel1();
		// Hillary2's health drops to 30 after 20 damage, so it started at 50. A further 30.5 takes
		// it below zero and it is removed, while a boundary hit of 1 removes Hillary3 at once.
		// Each removal adds one Puff(Clone) and one "Player destroyed" log line.
		Do("hit Hillary2 Bomb 20");
		Assert.Equal(30, Level1._hillary2.GetComponent<Player>()._health);
		Do("hit Hillary2 Bomb 30.5");
		Assert.Null(GameObject.Find("Hillary2"));
		Do("hit Hillary3 Boundary 1");
		Assert.Null(GameObject.Find("Hillary3"));
		Assert.Equal(2, Count("Puff(Clone)"));
		// Splitting on the message and subtracting one counts its occurrences in the log.
		Assert.Equal(2, Log.ToString().Split("Player destroyed").Length - 1);

		PassTutorial();
		// Hillary1 is still there 7.9 s after launch and gone by 8.1 s.
		Do("wait 7.9");
		Assert.NotNull(GameObject.Find("Hillary1"));
		Do("wait 0.2");
		Assert.Null(GameObject.Find("Hillary1"));
		Assert.Equal(3, Log.ToString().Split("Player destroyed").Length - 1);
	}

	[Fact]
	public void EnemiesReportDamageAndOnlyTheTaggedEnemyWinsAndDraggingTurnsTheCannon() {
		StartLevel1();
		// A hit of 25 on Wood scores 25 × 101 = 2525 and removes it within five seconds. No game
		// over follows, because Wood is not the enemy that ends the level.
		Do("hit Hillary1 Wood 25", "wait 5");
		Assert.Null(GameObject.Find("Wood"));
		Assert.Equal("2525", Level1._scoreText.text);
		Assert.False(Level1._gameover.activeSelf);

		Do("drag 640 500");
		// The drag point is turned into world space, and the cannon's z angle must equal atan2 of
		// its offset from the cannon, in degrees, to three decimals.
		Vector3 aim = Camera.main.ScreenToWorldPoint(new Vector3(640, 500)) - Level1._cannon.transform.position;
		Assert.Equal(Math.Atan2(aim.y, aim.x) * 180 / Math.PI, Level1._cannon.transform.eulerAngles.z, 3);
		Assert.True(Level1._tutSlider.activeSelf);
	}

	[Fact]
	public void BombBlastsOnAHardHitSelfDestroyRemovesAndBackgroundScrolls() {
		StartLevel1();
		// A 2-damage hit does not set off the bomb but 2.5 does, and the bomb object lingers about
		// two seconds after its blast.
		Do("hit Hillary1 Bomb 2");
		Assert.DoesNotContain("Blast", Log.ToString());
		Do("hit Hillary1 Bomb 2.5");
		Assert.Contains("[sound] bomb1", Log.ToString());
		Assert.Contains("[anim] Bomb: Blast", Log.ToString());
		Do("wait 1.9");
		Assert.NotNull(GameObject.Find("Bomb"));
		Do("wait 0.2");
		Assert.Null(GameObject.Find("Bomb"));

		// The background's x is minus (Time.time × 0.2) wrapped into [0, width). Waiting width × 5
		// seconds moves it by width × 5 × 0.2 = width, one full lap, so it must have wrapped and
		// still lie above −width.
		Transform background = GameObject.Find("Background").transform;
		float width = background.localScale.x;
		Assert.Equal(-Mathf.Repeat(Time.time * 0.2f, width), background.position.x, 3);
		Do("wait " + width * 5);
		Assert.Equal(-Mathf.Repeat(Time.time * 0.2f, width), background.position.x, 3);
		Assert.True(background.position.x > -width);
	}

	[Fact]
	public void EffectsPlayOnlyWithSoundOnAndMusicOnlyWithMusicOn() {
		Do("wait 3");
		SoundController sound = UnityEngine.Object.FindObjectOfType<SoundController>();
		sound.PlayCanonFire();
		Assert.Contains("[sound] canonFire", Log.ToString());
		// With KEY_SOUND off, effects log nothing. Music plays only while KEY_MUSIC is on, and
		// SetMusicVolume sets the music source's volume.
		AP_Utilities.SetBool(Globals.KEY_SOUND, false);
		sound.PlayStar1();
		sound.PlayBomb1();
		Assert.DoesNotContain("[sound] star1", Log.ToString());
		Assert.DoesNotContain("[sound] bomb1", Log.ToString());

		AP_Utilities.SetBool(Globals.KEY_MUSIC, false);
		sound.PlayMusic();
		Assert.False(sound._music.isPlaying);
		AP_Utilities.SetBool(Globals.KEY_MUSIC, true);
		sound.PlayMusic();
		sound.SetMusicVolume(0.15f);
		Assert.True(sound._music.isPlaying);
		Assert.Equal(0.15f, sound._music.volume);
	}

	[Fact]
	public void AFullVersionPurchaseTurnsProOnAndIsConsumedAnotherProductChangesNothing() {
		int successes = 0;
		// The counter is removed in finally because the store event is static and would otherwise
		// stay attached after this test.
		StoreEventListener.OnInAppSuccessDelegate counter = () => successes++;
		StoreEventListener.OnInAppSuccessListener += counter;
		try {
			Do("wait 3");
			// Any other product leaves pro off, raises no success and logs no analytics event. The
			// full-version product turns pro on, raises the success event once and is consumed.
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = "other.product" });
			Assert.False(AP_Utilities.GetBool(Globals.KEY_IS_PRO_ACTIVE));
			Assert.Equal(0, successes);
			Assert.DoesNotContain("[analytics] event", Log.ToString());

			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = Globals.FULL_VERSION_ID });
			Assert.True(AP_Utilities.GetBool(Globals.KEY_IS_PRO_ACTIVE));
			Assert.Equal(1, successes);
			Assert.Contains("consumePurchaseSucceededEvent: <GooglePurchase> productId: " + Globals.FULL_VERSION_ID, Log.ToString());
			Assert.Contains("[analytics] event: In app purchase successfull", Log.ToString());
		} finally {
			StoreEventListener.OnInAppSuccessListener -= counter;
		}
	}
}
