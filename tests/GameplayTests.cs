/*
 * Drives level 1 end to end through GameTest's text commands (wait, drag, slider, fire, hit, pause
 * and others), then checks the level controller's fields, the captured console log and the XML
 * saves. StartLevel1 brings up the tutorial and PassTutorial launches Hillary1, so most tests
 * start from one of those two points. The scores follow one pattern, traced in the tests below:
 * 101 per whole damage point, 5000 for knocking out Trump, and a win bonus on top.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest {

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void TutorialLeadsToTheFirstShotAndTheNextCharacterLoads() {
		StartLevel1();
		GameplayController1_H c = Level1;
		// A fresh save folder has no best score yet, so the high-score label starts at 0.
		Assert.Equal("0", c._highscoreText.text);
		Assert.Contains("[anim] Hillary1: Getincanon1", Log.ToString());
		Assert.True(c._tutCanon.activeSelf);
		Assert.Equal(15, Count("Dot(Clone)"));

		// Each tutorial hint shows only after the step before it: the drag enables the slider, the
		// slider value shows the fire hint, and fire shows the ready message.
		Do("drag 200 500");
		Assert.True(c._tutSlider.activeSelf && c._forceSlider.interactable);
		Do("slider -20");
		Assert.True(c._tutFireButton.activeSelf);
		Do("fire");
		Assert.True(c._tutYouAreReady.activeSelf);

		Rigidbody2D body = c._hillary1.GetComponent<Rigidbody2D>();
		// The launch velocity is the unit vector of (-5.5, -2.5) times the slider value -20. Its
		// length is sqrt(36.5) ≈ 6.04, so the expected velocity is about (18.21, 8.28), and the
		// implicit Vector3-to-Vector2 conversion drops z.
		Vector2 expected = Vector3.Normalize(new Vector3(-5.5f, -2.5f)) * -20f;
		Assert.False(body.isKinematic);
		Assert.Equal(expected.x, body.velocity.x, 4);
		Assert.Equal(expected.y, body.velocity.y, 4);
		Assert.Null(c._hillary1.transform.parent);
		Assert.Equal(1, Count("Smoke(Clone)"));
		Assert.Contains("[anim] Cannon: Recoil", Log.ToString());
		Assert.Contains("[anim] Hillary2: Getincanon2", Log.ToString());

		Do("wait 0.5");
		// Half a second after the shot, the cannon's z angle is back to about 0, checked to one
		// decimal.
		Assert.Equal(0, c._cannon.transform.eulerAngles.z, 1);
		// A Dot(Clone) at x = -7.5 is absent 0.5 s after the shot but present by 2.1 s, and
		// Hillary2 then sits under the goodguys object.
		Assert.DoesNotContain(Engine._objects, o => o.name == "Dot(Clone)" && o.transform.position.x == -7.5f);
		Do("wait 1.6");
		Assert.Contains(Engine._objects, o => o.name == "Dot(Clone)" && o.transform.position.x == -7.5f);
		Assert.Equal(c._goodguys.transform, c._hillary2.transform.parent);
	}

	[Fact]
	public void FireIsIgnoredBeforeTheFireButtonStepAndWhileNotReady() {
		// The first fire comes one second in, before the tutorial shows the cannon. The next two
		// come before the drag step and before the slider step, so Hillary1 stays kinematic
		// through all three.
		Do("wait 3", "scene Gameplay1_H", "wait 1", "fire");
		Do("wait 2", "fire", "drag 200 500", "fire");
		Assert.True(Level1._hillary1.GetComponent<Rigidbody2D>().isKinematic);
		// A second fire right after the launch is ignored because the next character is not ready,
		// but two seconds later the same command launches Hillary2.
		Do("slider -20", "fire", "fire");
		Assert.False(Level1._hillary1.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(Level1._hillary2.GetComponent<Rigidbody2D>().isKinematic);
		Do("wait 2", "fire");
		Assert.False(Level1._hillary2.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void HitsScore101PerWholeDamagePointAndTheEnemyKnockOut5000() {
		StartLevel1();
		PassTutorial();
		// A hit of 0.9 is under one whole point, so it scores 0 and spawns no floating score. A
		// hit of 6.7 counts as 6 points: 6 × 101 = 606.
		Do("hit Hillary1 Wood 0.9");
		Assert.Equal("0", Level1._scoreText.text);
		Assert.Equal(0, Count("ScoreText(Clone)"));

		Do("hit Hillary1 Wood 6.7");
		Assert.Equal("606", Level1._scoreText.text);
		Text effect = GameObject.Find("ScoreText(Clone)").GetComponent<Text>();
		Assert.Equal("606", effect.text);
		Assert.Equal(Level1._canvas.transform, effect.transform.parent);
		// The floating score text is parented to the canvas, and within half a second it fades
		// below full alpha and rises.
		float y = effect.transform.position.y;
		Do("wait 0.5");
		Assert.True(effect.color.a < 1 && effect.transform.position.y > y);

		// A hit of 30.5 on Trump adds 30 × 101 = 3030 plus 5000 for the knock-out, for 8636 in
		// all. The knock-out text is the one with full green, and Trump is removed.
		Do("hit Hillary1 Trump 30.5");
		Assert.Equal((606 + 3030 + 5000).ToString(), Level1._scoreText.text);
		Assert.Contains(Engine._objects, o => o.name == "ScoreText(Clone)" && o.GetComponent<Text>().text == "5000" && o.GetComponent<Text>().color.g == 1);
		Assert.Null(GameObject.Find("Trump"));
	}

	/// <summary>
	/// Each score is the hit (30 or 60 × 101) plus 5000 plus a win bonus. 18030 − 8030 leaves 10000
	/// when Hillary2 wins, 28030 − 8030 leaves 20000 for Hillary1, and 31060 − 11060 leaves 20000
	/// again. The three rows give one, two and three stars.
	/// </summary>
	[Theory]
	[InlineData("Hillary2", "30", 18030, 1)]
	[InlineData("Hillary1", "30", 28030, 2)]
	[InlineData("Hillary1", "60", 31060, 3)]
	public void WinningAddsBonusesStarsAndSavesTheBest(string hitter, string damage, int score, int stars) {
		StartLevel1();
		PassTutorial();
		// In the Hillary2 row, Hillary2 is launched first so that it lands the hit.
		if (hitter == "Hillary2") Do("wait 2", "fire");
		Do("hit " + hitter + " Trump " + damage, "wait 2.5", "fire", "wait 2.7");
		// The game-over board is already up 5.2 s after the hit, but its score, best and star
		// fields are read only after nine more seconds.
		Assert.True(Level1._gameover.activeSelf);
		Do("wait 9");
		GameplayController1_H c = Level1;
		Assert.Equal(score.ToString(), c._scoreText.text);
		Assert.Equal(score.ToString(), c._gameoverScore.text);
		Assert.Equal("Best: " + score, c._gameoverHighscore.text);
		Assert.Equal(score.ToString(), c._highscoreText.text);
		// Only the star object matching the row's count is active.
		Assert.Equal(new[] { stars == 1, stars == 2, stars == 3 }, new[] { c._1stars.activeSelf, c._2stars.activeSelf, c._3stars.activeSelf });
		Assert.Equal(score, Saved("level1H")._highscore);
		Assert.Equal(stars, Saved("level1H")._starsCollected);
		// A win also marks level2H as cleared in the saves, and the failed board stays hidden.
		Assert.True(Saved("level2H")._isCleared);
		Assert.False(c._gameoverFailed.activeSelf);
	}

	[Fact]
	public void ALowerScoreLeavesTheSavedBestAndLevel2AsTheyWere() {
		// The splash reaches the main menu and writes its first-launch saves before this
		// Level(cleared, not locked, 3 stars, 50000) replaces level 1's entry, which the level
		// then shows as its best.
		Do("wait 3");
		Save("level1H", new Level(true, false, 3, 50000));
		Do("scene Gameplay1_H", "wait 3");
		Assert.Equal("50000", Level1._highscoreText.text);
		PassTutorial();
		// The same hit as the Theory's second row scores 28030, below 50000, so the saved best,
		// stars and level2H flag stay unchanged.
		Do("hit Hillary1 Trump 30", "wait 14");
		Assert.Equal("Best: 50000", Level1._gameoverHighscore.text);
		Assert.Equal(50000, Saved("level1H")._highscore);
		Assert.Equal(3, Saved("level1H")._starsCollected);
		Assert.False(Saved("level2H")._isCleared);
	}

	[Fact]
	public void LosingEveryCharacterShowsTheFailedScreenFiveSecondsLater() {
		StartLevel1();
		PassTutorial();
		// After two more fires two seconds apart, Hillary3 is gone 8.2 s later but the failed
		// board is not yet up. It appears five seconds on, with the game-over board hidden and the
		// elephant sound logged.
		Do("wait 2", "fire", "wait 2", "fire");
		Do("wait 8.2");
		Assert.Null(GameObject.Find("Hillary3"));
		Assert.False(Level1._gameoverFailed.activeSelf);
		Do("wait 5");
		Assert.True(Level1._gameoverFailed.activeSelf);
		Assert.False(Level1._gameover.activeSelf);
		Assert.Contains("[sound] elephant", Log.ToString());
	}

	[Fact]
	public void WinningWithTheLastCharacterShowsNoFailedScreen() {
		StartLevel1();
		PassTutorial();
		// The third fire, 2.1 s after the second, leaves Hillary3 unparented. Its 40-damage
		// knock-out scores 4040 + 5000 = 9040 with no bonus, and this win must not also show the
		// failed board.
		Do("wait 2", "fire", "wait 2", "fire", "wait 2.1", "fire");
		Assert.Null(Level1._hillary3.transform.parent);
		Do("hit Hillary3 Trump 40", "wait 20");
		Assert.True(Level1._gameover.activeSelf);
		Assert.False(Level1._gameoverFailed.activeSelf);
		Assert.Equal((4040 + 5000).ToString(), Level1._gameoverScore.text);
	}

	[Fact]
	public void PauseResumeRestartMainMenuAndNextLevel() {
		StartLevel1();
		// Pause shows the board and sets timeScale to 0, escape toggles the same board, and the
		// board's closing brings timeScale back to 1.
		Do("pause");
		Assert.True(Level1._pauseBoard.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("resume");
		Assert.False(Level1._pauseBoard.activeSelf);
		Do("escape");
		Assert.True(Level1._pauseBoard.activeSelf);
		Do("escape");
		Assert.False(Level1._pauseBoard.activeSelf);
		Assert.Equal(1, Time.timeScale);

		PassTutorial();
		// The 505 points from the wood hit are gone after restart: the level reloads at 0 with the
		// tutorial back at its first step.
		Do("hit Hillary1 Wood 5", "pause", "restart", "wait 3");
		Assert.Equal("Gameplay1_H", Scene);
		Assert.Equal("0", Level1._scoreText.text);
		Assert.True(Level1._tutCanon.activeSelf);

		Do("menu");
		Assert.Equal("MainMenu", Scene);
		// From level 1, next loads Gameplay2_H.
		Do("scene Gameplay1_H", "next");
		Assert.Equal("Gameplay2_H", Scene);
	}

	[Fact]
	public void ShareShowsWhenSignedInAndPostsTheBest() {
		StartLevel1();
		// While signed out, the share button is hidden and share only logs an error. After
		// sign-in, the button shows once the level restarts, and sharing posts the best score (0
		// here) and logs a post id: "post" followed by digits.
		Assert.False(Level1._btnShare.activeSelf);
		Do("share");
		Assert.Contains("ShareLink Error: Not signed in", Log.ToString());

		Do("signin", "restart", "wait 3");
		Assert.True(Level1._btnShare.activeSelf);
		Do("share");
		Assert.Contains("I have made 0 score against", Log.ToString());
		Assert.Matches("\npost\\d+", Log.ToString());
	}
}
