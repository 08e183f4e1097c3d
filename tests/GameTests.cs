/*
 * Plays the whole peacock scene the way a player would, by pressing buttons, tapping spots,
 * pressing keys and advancing game time with Wait. The tests then check the visible result: active
 * objects, worn textures, button sprites, panel positions, the sounds in AudioController.playing
 * and the values saved in PlayerPrefs. The constructor gives each test a fresh PlayerPrefs file
 * and a default ad outcome of Finished, and Dispose removes the folder afterwards. Every test
 * builds its scene only after this setup, and tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's scene and plays it with the taps, buttons, keys and game time a
/// player gives; PlayerPrefs live in a folder of the test's own.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new class instance for each test, so each test gets its own temporary folder
	/// and saved settings never carry over from one test to the next.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	public GameTests()
	{
		PlayerPrefs.path = Path.Combine(folder, "PlayerPrefs.txt");
		// The default ad outcome is a full watch; the theory below overrides it before building
		// its scene.
		Advertisement.result = ShowResult.Finished;
	}

	/// <summary>
	/// The recursive delete also removes the PlayerPrefs file written inside the folder.
	/// </summary>
	public void Dispose() => Directory.Delete(folder, true);

	/// <summary>
	/// Returns the names of the active scenery objects in their listed order, so an exact
	/// one-element array proves that only one scenery shows.
	/// </summary>
	static string[] ActiveSceneries(PeacockScene scene) => scene.scenery.Where(s => s.activeSelf).Select(s => s.name).ToArray();

	/// <summary>
	/// Passing true includes inactive objects, so hidden insects are counted too; only direct
	/// children of the insects root qualify.
	/// </summary>
	static IEnumerable<Transform> Insects(PeacockScene scene) => UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == scene.insects);

	/// <summary>
	/// Reads the main texture name of the first material on each active renderer.
	/// </summary>
	static IEnumerable<string> WornTextures() => UnityEngine.Object.FindObjectsOfType<Renderer>().Select(r => r.materials[0].GetTexture("_MainTex").name);

	static void AssertColor(Color expected, Color actual)
	{
		// Compares only red, green and blue within 0.001, so alpha is ignored and small float
		// differences still match.
		Assert.Equal(new[] { expected.r, expected.g, expected.b }, new[] { actual.r, actual.g, actual.b }, (x, y) => Math.Abs(x - y) < 0.001f);
	}

	/// <summary>
	/// Opens the options panel, then the named section; the 0.4 seconds let the panel finish rising
	/// before the test checks it.
	/// </summary>
	static void OpenSection(PeacockScene scene, string section)
	{
		scene.Press("Options");
		scene.Press(section);
		scene.Wait(0.4f);
	}

	[Fact]
	public void StartRestoresSavedSceneryAndOutfitAndMakesHiddenInsects()
	{
		// Saved values are written before the scene is built so that start-up reads them: 2 here
		// restores Urban, and 1 below restores the Gold outfit.
		PlayerPrefs.SetInt("DPCSE", 2);
		PlayerPrefs.SetInt("DPCSC", 1);
		PeacockScene scene = new PeacockScene();

		Assert.Equal(new[] { "Urban" }, ActiveSceneries(scene));
		Assert.All(WornTextures(), t => Assert.StartsWith("Gold", t));
		Assert.Equal("UrbanPicture", scene.buttons["Sceneries"].button.image.sprite.name);
		// All 15 insects exist from the start but stay hidden until feeding.
		Assert.Equal(15, Insects(scene).Count(t => !t.gameObject.activeSelf));
	}

	[Fact]
	public void TapOnSpotPlaysItsTrick()
	{
		PeacockScene scene = new PeacockScene();
		scene.TapSpot("feather");

		Assert.Equal("feather", scene.State());
		Assert.Contains("LookAtMe", AudioController.playing);
	}

	[Fact]
	public void TrickButtonPlaysItsTrickAndSpreadBringsRain()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("fly");
		Assert.Equal("fly", scene.State());
		Assert.Contains("Flying", AudioController.playing);
		Assert.DoesNotContain(scene.rain.rainParticles, p => p.isPlaying);

		// 2.1 seconds is long enough for the fly trick to finish and return to StandAlone.
		scene.Wait(2.1f);
		Assert.Equal("StandAlone", scene.State());
		scene.Press("spread");
		// After 1.1 seconds, spread has moved on to the feather state and rain has begun.
		scene.Wait(1.1f);
		Assert.Equal("feather", scene.State());
		Assert.All(scene.rain.rainParticles, p => Assert.True(p.isPlaying));
	}

	[Fact]
	public void FeedThrowsInsectsThatTheBirdEats()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("feed");
		// Feeding shows all 15 insects and disables the insects button until the throw is over.
		Assert.Equal(15, Insects(scene).Count(t => t.gameObject.activeSelf));
		Assert.False(scene.demo.insectsButton.enabled);

		scene.Wait(1.6f);
		Assert.Equal("feed", scene.State());
		Assert.Contains("Tasty", AudioController.playing);

		// By 4.9 seconds in total every insect has been eaten, and the button works again.
		scene.Wait(3.3f);
		Assert.DoesNotContain(Insects(scene), t => t.gameObject.activeSelf);
		Assert.True(scene.demo.insectsButton.enabled);
	}

	[Fact]
	public void OptionPanelRisesShowsAScrollerAndHidesAgain()
	{
		PeacockScene scene = new PeacockScene();
		OpenSection(scene, "Sceneries");
		Image close = scene.buttons["Close"].button.image;

		// A y of 0 means the panel is raised; closing it lowers the panel to -300.
		Assert.Equal(0, scene.demo.parent.anchoredPosition3D.y);
		Assert.True(scene.envPanel.gameObject.activeSelf);
		Assert.Equal(1, scene.envPanel.thisPanel.alpha);
		Assert.Equal("Close", close.sprite.name);

		scene.Press("Close");
		scene.Wait(0.4f);
		Assert.Equal(-300, scene.demo.parent.anchoredPosition3D.y);
		Assert.False(scene.envPanel.gameObject.activeSelf);
		Assert.Equal("Open", close.sprite.name);
	}

	[Fact]
	public void ChoosingASceneryShowsSavesAndPicturesIt()
	{
		PeacockScene scene = new PeacockScene();
		OpenSection(scene, "Sceneries");
		scene.Press("Rural");

		Assert.Equal(new[] { "Rural" }, ActiveSceneries(scene));
		Assert.Equal(3, PlayerPrefs.GetInt("DPCSE", 0));
		Assert.Equal("RuralPicture", scene.buttons["Sceneries"].button.image.sprite.name);
	}

	[Fact]
	public void ChoosingAnOutfitDressesEveryPartAndSavesIt()
	{
		PeacockScene scene = new PeacockScene();
		OpenSection(scene, "Outfits");
		scene.Press("White");

		Assert.All(WornTextures(), t => Assert.StartsWith("White", t));
		Assert.Equal(2, PlayerPrefs.GetInt("DPCSC", 0));
	}

	[Fact]
	public void RainDarkensTheSkyAndDimsTheSunThenBothComeBack()
	{
		PeacockScene scene = new PeacockScene();
		ChangeEnvironment sky = scene.camera.GetComponent<ChangeEnvironment>();
		// With a lightning chance of zero, no flash can change the sky or the light while the test
		// checks them.
		scene.rain.lightningPosibility = 0;
		scene.Key(KeyCode.R);
		scene.Wait(1.1f);

		AssertColor(sky.rainSkyColor, scene.camera.backgroundColor);
		Assert.Equal(0.25f, scene.rain.sunLight.intensity);
		Assert.Contains("Raining", AudioController.playing);

		// By 7.1 seconds the rain is over: the sun has gone from 0.25 back to 0.5, and both
		// particles and sound have stopped.
		scene.Wait(6);
		AssertColor(sky.clearSkyColor, scene.camera.backgroundColor);
		Assert.Equal(0.5f, scene.rain.sunLight.intensity);
		Assert.DoesNotContain(scene.rain.rainParticles, p => p.isPlaying);
		Assert.DoesNotContain("Raining", AudioController.playing);
	}

	[Fact]
	public void BiteShowsCracksThatFillEmptyAndSwitchOff()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("bite");
		Image crack = scene.cracks.crackImages[0];
		List<float> fills = new List<float>();
		// Steps 150 single frames and records the crack's fill only while it is visible.
		for (int frame = 0; frame < 150; frame++)
		{
			scene.Wait(Time.deltaTime);
			if (crack.gameObject.activeInHierarchy)
				fills.Add(crack.fillAmount);
		}

		// Taken together, these checks show the fill starts below 1, reaches 1, and then falls
		// below 1 again before the cracks switch off.
		Assert.True(fills.First() < 1);
		Assert.Contains(1, fills);
		Assert.True(fills.SkipWhile(f => f < 1).Last() < 1);
		Assert.False(scene.cracks.gameObject.activeSelf);
		Assert.Contains("Glass Break", AudioController.playing);
	}

	[Fact]
	public void JumpFliesTheBirdRoundAndLandsIt()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("jump");
		scene.Wait(1.5f);
		Assert.Equal(scene.demo.flyAroundPointTransform, scene.bird.transform.parent);
		Assert.False(scene.demo.leftShadow.activeSelf);
		Assert.False(scene.demo.rightShadow.activeSelf);

		scene.Wait(2.2f);
		Assert.Equal("StandAlone", scene.State());
		Assert.Null(scene.bird.transform.parent);
		Assert.Equal(Vector3.zero, scene.bird.transform.eulerAngles);
		Assert.True(scene.demo.leftShadow.activeSelf);
		Assert.True(scene.demo.rightShadow.activeSelf);
		// Legs at the lowest height give the full-size shadow.
		Assert.Equal(Vector3.one, scene.demo.leftShadow.transform.localScale);
	}

	[Fact]
	public void AdBreakLocksTheBirdAwayWithACountdown()
	{
		PeacockScene scene = new PeacockScene();
		// The break has not started at 119 seconds but has by 120.5, when the countdown shows 30;
		// ten seconds later it shows 20.
		scene.Wait(119);
		Assert.False(scene.timer.gameObject.activeInHierarchy);

		scene.Wait(1.5f);
		Assert.True(scene.timer.gameObject.activeInHierarchy);
		Assert.Equal("30", scene.timer.text);
		Assert.False(scene.bird.activeSelf);
		Assert.DoesNotContain(scene.demo.allButtons, b => b.enabled);

		scene.Wait(10);
		Assert.Equal("20", scene.timer.text);
		scene.Wait(20);
		Assert.True(scene.bird.activeSelf);
		Assert.False(scene.timer.gameObject.activeInHierarchy);
		Assert.All(scene.demo.allButtons, b => Assert.True(b.enabled));
	}

	[Fact]
	public void WatchingTheAdBringsTheBirdBackAtOnce()
	{
		PeacockScene scene = new PeacockScene();
		// 121 seconds puts the scene inside the lockout; the extra frame after the press lets the
		// ad result take effect.
		scene.Wait(121);
		scene.Press("WatchAd");
		scene.Wait(Time.deltaTime);

		Assert.True(scene.bird.activeSelf);
		Assert.False(scene.timer.gameObject.activeInHierarchy);
		Assert.All(scene.demo.allButtons, b => Assert.True(b.enabled));
	}

	[Fact]
	public void RestartInsideTheLockoutKeepsTheBirdOffForTheRestOfIt()
	{
		// The first scene runs into the lockout; the second, built in the same test, starts
		// locked, and its bird returns between 25 and 30 seconds later.
		new PeacockScene().Wait(121);
		PeacockScene scene = new PeacockScene();
		Assert.False(scene.bird.activeSelf);
		Assert.True(scene.timer.gameObject.activeInHierarchy);

		scene.Wait(25);
		Assert.False(scene.bird.activeSelf);
		scene.Wait(5);
		Assert.True(scene.bird.activeSelf);
	}

	[Fact]
	public void FeatherSpotCyclesFeatherSpreadFlyJump()
	{
		PeacockScene scene = new PeacockScene();
		// Five taps on the same spot show that the order wraps back to feather after jump; 3.7
		// seconds lets each trick finish before the next tap.
		foreach (string trick in new[] { "feather", "spread", "fly", "jump", "feather" })
		{
			scene.TapSpot("feather");
			Assert.Equal(trick, scene.State());
			scene.Wait(3.7f);
		}
	}

	[Fact]
	public void TapDuringATrickOnlyEndsIt()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("jump");
		// Tapping while the jump is running ends it at once: the bird goes back to StandAlone and
		// is no longer parented to the fly-around point.
		scene.TapSpot("dance|feed");

		Assert.Equal("StandAlone", scene.State());
		Assert.Null(scene.bird.transform.parent);
	}

	[Fact]
	public void TapsAreIgnoredWhileAScrollerIsOpen()
	{
		PeacockScene scene = new PeacockScene();
		OpenSection(scene, "Outfits");
		scene.TapSpot("feather");

		Assert.Equal("StandAlone", scene.State());
	}

	[Fact]
	public void SecondPressOfTheOpenSectionClosesOnlyItsScroller()
	{
		PeacockScene scene = new PeacockScene();
		OpenSection(scene, "Sceneries");
		// Pressing the open section again hides its scroller, but the panel stays raised at y 0.
		scene.Press("Sceneries");
		scene.Wait(0.4f);

		Assert.False(scene.envPanel.gameObject.activeSelf);
		Assert.Equal(0, scene.demo.parent.anchoredPosition3D.y);
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void AnAdNotWatchedToTheEndLeavesTheLockout(ShowResult result)
	{
		// Set before the scene is built, so this outcome is the one returned when WatchAd is
		// pressed.
		Advertisement.result = result;
		PeacockScene scene = new PeacockScene();
		scene.Wait(121);
		scene.Press("WatchAd");
		scene.Wait(1);

		Assert.False(scene.bird.activeSelf);
		Assert.True(scene.timer.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ATrickCancelsARunningInsectThrow()
	{
		PeacockScene scene = new PeacockScene();
		scene.Press("feed");
		// Half a second into the throw is before eating begins at about 1.6 seconds; the dance
		// clears the insects at once, and the eating sound never plays.
		scene.Wait(0.5f);
		scene.Press("dance");

		Assert.DoesNotContain(Insects(scene), t => t.gameObject.activeSelf);
		Assert.True(scene.demo.insectsButton.enabled);
		scene.Wait(1.5f);
		Assert.Equal("dance", scene.State());
		Assert.DoesNotContain("Tasty", AudioController.playing);
	}
}
