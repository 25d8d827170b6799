/*
 * Drives whole play sessions through a TestGame. Each test builds a game, either fresh or from a
 * PlayerPrefs file made by Prefs and Completed, then runs script steps: send a message to a named
 * object, wait, advance frames, or click at screen coordinates. Results are read back from the
 * screen dump, the console output, Player's scene name, GameState.Instance and the prefs file the
 * game writes. Each game lives in a using block, so one ends before the next starts, except in the
 * restart test, where the second game reads the first one's file while the first is still open.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	// A PlayerPrefs file (the stand-in's "key<TAB>type<TAB>value" lines) holding a saved GameState.
	static string Prefs(string state)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		File.WriteAllText(file, "GameState\ts\t<GameState>" + state + "</GameState>\n");
		return file;
	}

	/// <summary>
	/// Completed("c01", "c02") gives
	/// "&lt;LevelsCompleted&gt;&lt;string&gt;c01&lt;/string&gt;&lt;string&gt;c02&lt;/string&gt;&lt;/LevelsCompleted&gt;";
	/// with no ids the element is empty.
	/// </summary>
	static string Completed(params string[] ids)
	{
		return "<LevelsCompleted>" + string.Concat(ids.Select(id => "<string>" + id + "</string>")) + "</LevelsCompleted>";
	}

	/// <summary>
	/// Buttons without a level are skipped, and the ids are sorted so assertions compare a fixed
	/// order whatever the order of Player.Objects.
	/// </summary>
	static string[] EnabledLevels()
	{
		return Player.Objects.Select(o => o.GetComponent<LevelButton>())
			.Where(b => b != null && b.Level != null && b.IsLevelEnabled).Select(b => b.Level.Id).OrderBy(id => id).ToArray();
	}

	[Fact]
	public void ReachingTheExitSavesTheLevelAndOkOpensTheNextOnTheMap()
	{
		// Saving the tutorial as already shown keeps its instruction out of level 02.
		using (var game = new TestGame(Prefs(Completed("c01") + "<TutorialDisplayed>true</TutorialDisplayed>")))
		{
			game.ToLevelSelect();
			// Level02: the cannon at (3,2) fires right; a backward reflector at (5,2) turns it down to the exit.
			game.Run("send 02 OnClick", "wait 3", "click 504 276", "wait 4");
			Assert.Contains("label \"Level Complete\"", game.Screen());
			// The save is on disk while the Level Complete dialog is still up, before OK is
			// pressed.
			Assert.Contains("<string>c02</string>", File.ReadAllText(game.PrefsFile));
			game.Run("send OK OkClicked", "wait 3");
			Assert.Equal("LevelSelect", Player.SceneName);
			// Completing c02 opens c03, and the earlier levels stay enabled.
			Assert.Equal(new[] { "c01", "c02", "c03" }, EnabledLevels());
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void CompletingTheLastMainLevelEndsTheGameAndInputReturnsToTheMainMenu()
	{
		using (var game = new TestGame(Prefs(Completed("n407") + "<LastPlayedLevel>c99</LastPlayedLevel>")))
		{
			game.ToLevelSelect();
			// The saved LastPlayedLevel decides which level the map starts on.
			Assert.Equal("c99", LevelSelectData.MainLevelSelect.LastLevelId);
			// Level99 (number 51): the cannon at (1,3) fires right; a forward reflector at (5,3) turns it up to the exit.
			game.Run("send 51 OnClick", "wait 3", "click 386 214", "wait 4");
			// The last main level skips the Level Complete dialog; the GameComplete scene comes
			// only after the further wait.
			Assert.DoesNotContain("Level Complete", game.Screen());
			game.Run("wait 6");
			Assert.Equal("GameComplete", Player.SceneName);
			game.Run("wait 2", "click 320 240", "wait 2");
			Assert.Equal("MainMenu", Player.SceneName);
			// The level is still recorded as completed, though its dialog never showed.
			Assert.Contains("c99", GameState.Instance.LevelsCompleted);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void TheBonusButtonShowsOnceTheLastMainLevelIsCompleteAndOpensTheBonusMap()
	{
		// With no save the Bonus button stays hidden; the second game, with c99 completed, shows
		// it.
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			Assert.DoesNotContain("Bonus Levels", game.Screen());
		}
		using (var game = new TestGame(Prefs(Completed("c99"))))
		{
			game.ToMainMenu();
			Assert.Contains("label \"Bonus Levels\"", game.Screen());
			game.Run("send BonusLevelsButton BonusLevelsClicked", "wait 3");
			Assert.Equal("LevelSelect", Player.SceneName);
			Assert.Contains("label \"BONUS LEVELS\"", game.Screen());
			// Every bonus level is enabled at once, so the count of enabled buttons equals the
			// map's level count.
			Assert.Equal(LevelSelectData.BonusLevelSelect.LevelCount, EnabledLevels().Length);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void OptionsOkSavesTheSettingsAndAppliesTheResolution()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			// The resolution steps forward twice and back once, a net of one step, which the test
			// expects to show as 800 x 600.
			game.Run("send Options OptionsClicked", "frames 1", "send Volume VolumeSliderChanged 0.25",
				"send UnlockAllLevels OnClick", "send FullScreen OnClick",
				"send NextResolution NextResolutionClicked", "send NextResolution NextResolutionClicked",
				"send PreviousResolution PreviousResolutionClicked",
				"send Controls ControlsClicked", "frames 1", "send AlternateControlScheme OnClick",
				"send ControllerOptions ControllerOptionsClicked", "send LeftStickSensitivity LeftStickSensitivitySliderChanged 0",
				"send RightStickSensitivity RightStickSensitivitySliderChanged 1",
				// The vibration slider's root stays hidden (no pad here); its message goes up from its parent.
				"send ControllerOptionsRoot VibrationSliderChanged 0.75",
				"send ControllerOptionsOk ControllerOptionsOkClicked", "send ControlsOk ControlsOkClicked");
			Assert.Contains("label \"800 x 600\"", game.Screen());
			// Changing the resolution only updates the label; the screen stays 640 wide until OK
			// is pressed.
			Assert.Equal(640, Screen.width);
			game.Run("send OptionsOk OptionsOkClicked", "frames 1");
			Assert.Equal(800, Screen.width);
			Assert.Equal(600, Screen.height);
			Assert.True(Screen.fullScreen);
			// The sensitivity sliders' ends are saved as mapped values, 0 as 0.1 and 1 as 3, while
			// volume and vibration are saved as the sliders gave them.
			string saved = File.ReadAllText(game.PrefsFile);
			foreach (string setting in new[] { "<Volume>0.25</Volume>", "<FullScreen>true</FullScreen>", "<ScreenWidth>800</ScreenWidth>",
				"<AlternateControlScheme>true</AlternateControlScheme>", "<ControllerLeftStickSensitivity>0.1</ControllerLeftStickSensitivity>",
				"<ControllerRightStickSensitivity>3</ControllerRightStickSensitivity>", "<ControllerVibration>0.75</ControllerVibration>" })
				Assert.Contains(setting, saved);
			Assert.True(GameState.Instance.UnlockAllLevels);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void TheTutorialShowsItsInstructionAndEndsWhenThePieceIsPlacedOnItsTile()
	{
		using (var game = new TestGame())
		{
			game.ToLevelSelect();
			game.Run("send 01 OnClick", "wait 3");
			Assert.Contains("label \"Click the empty tile in the particle's path to place a reflector there\"", game.Screen());
			// Another floor tile is refused while the tutorial runs.
			game.Run("click 360 105");
			Assert.DoesNotContain("Tiles/Reflector", game.Screen());
			// This click lands on the tile the instruction points to; the dump reports the placed
			// reflector at the same coordinates.
			game.Run("click 306 105");
			string screen = game.Screen();
			Assert.Contains("sprite Tiles/Reflector/default at 306,105", screen);
			Assert.DoesNotContain("Click the empty tile", screen);
			// Finishing the tutorial saves its flag at once, which the restart test relies on to
			// skip it.
			Assert.Contains("<TutorialDisplayed>true</TutorialDisplayed>", File.ReadAllText(game.PrefsFile));
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void QuitEndsTheGameAndTheBuyLinkOpensItsPageFirst()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			game.Run("send Quit QuitClicked", "wait 2");
			// Quitting stops the player without opening any page.
			Assert.False(Player.Running);
			Assert.DoesNotContain("OpenURL", game.Output);
		}
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			// The full version hides the demo's buy button; its message goes up from the menu's root.
			Assert.DoesNotContain("Buy Full Version", game.Screen());
			game.Run("send MainMenu BuyFullVersionClicked", "wait 2");
			// The buy message opens Game.BuyFullVersionUrl and also ends the game, as Quit does.
			Assert.Contains("OpenURL: " + Game.BuyFullVersionUrl, game.Output);
			Assert.False(Player.Running);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void ACustomLevelFromTheLocalMapPlaysInItsThemesWorld()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			var data = new CustomLevelData
			{
				Id = 7, LevelId = "local7", Title = "Mine", Status = LevelStatus.Published, Theme = CustomLevelTheme.Green2,
				Data = "PULSE\n\n5666665\n61E1116\n6111116\n6111116\n6111116\n6111116\n6~D1D11116\n5666665",
				Pieces = new[] { new CustomLevelData.Piece { PieceType = PieceType.ForwardReflector, Quantity = 1 } }
			};
			// What the local level screen is given: its graph of the player's levels.
			LevelSelectData.LocalLevelSelect.ReloadLevelGraph(LevelGraph.CreateSimpleGraph(CustomLevelData.CreateLevelDefinitions(new[] { data })));
			LevelSelectScene.LevelSelectData = LevelSelectData.LocalLevelSelect;
			Application.LoadLevel("LevelSelect");
			game.Run("wait 3");
			// The button's label is the level's title with its status on a second line.
			Assert.Contains("label \"Mine\\n[999999]Published\"", game.Screen());
			game.Run("send 01 OnClick", "wait 3");
			// Green 2 is the jungle's second layer: its music, and the board from the data.
			Assert.Contains("Audio: Pulse H 2 bg 2 loop", game.Output);
			Assert.Contains("sprite Tiles/Exit/default at 306,375", game.Screen());
			// One forward reflector on the tile at 306,105 solves this level.
			game.Run("click 306 105", "wait 4");
			Assert.Contains("label \"Level Complete\"", game.Screen());
			// Custom levels are not added to the player's completed list, and OK returns to the
			// local map, not the main one.
			Assert.DoesNotContain("local7", GameState.Instance.LevelsCompleted);
			game.Run("send OK OkClicked", "wait 3");
			Assert.Equal("LocalLevelSelect", Player.SceneName);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void SettingsAndProgressSurviveARestart()
	{
		using (var first = new TestGame())
		{
			first.ToMainMenu();
			first.Run("send Options OptionsClicked", "frames 1", "send Volume VolumeSliderChanged 0.25", "send UnlockAllLevels OnClick",
				"send FullScreen OnClick", "send OptionsOk OptionsOkClicked",
				"send Play PlayClicked", "wait 3", "send 01 OnClick", "wait 3", "click 306 105", "wait 4");
			Assert.Contains("label \"Level Complete\"", first.Screen());
			first.AssertNoErrors();
			// The second game starts from the file the first one wrote, while the first is still
			// open.
			using (var second = new TestGame(first.PrefsFile))
			{
				second.ToMainMenu();
				// Full screen and volume come back from the save, and the volume shows in the
				// intro music's audio line.
				Assert.True(Screen.fullScreen);
				Assert.Contains("Audio: Pulse E Intro volume 0.25", second.Output);
				// The unlock option does not come back after a restart, so only real progress
				// counts: with c01 done, just c01 and c02 are open.
				Assert.False(GameState.Instance.UnlockAllLevels);
				second.Run("send Play PlayClicked", "wait 3");
				Assert.Equal(new[] { "c01", "c02" }, EnabledLevels());
				second.Run("send 01 OnClick", "wait 3");
				// The tutorial stays off because its flag was saved in the first run.
				Assert.DoesNotContain("Click the empty tile", second.Screen());
				second.AssertNoErrors();
			}
		}
	}
}
