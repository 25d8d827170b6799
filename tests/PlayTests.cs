// Job tests for playing: the start, the map, a level's beat, pieces, controls, view and pause.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
	static LevelPlayer Level { get { return TestGame.Find<LevelPlayer>(); } }
	static SidePanel Side { get { return TestGame.Find<SidePanel>(); } }

	// Screen position of a tile's centre, as the camera shows it now.
	static string Tile(int column, int row)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Level.TileAreaOffset + new Vector2(column * 64, -row * 64));
		return (int)Math.Round(p.x) + " " + (int)Math.Round(p.y);
	}

	static IEnumerable<Particle> Particles()
	{
		return Player.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Particle>()).Where(p => p != null);
	}

	[Fact]
	public void StartShowsTheMainMenuWithItsVersionAndTitleMusic()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			Assert.Contains("label \"v" + Game.Version + "\"", game.Screen());
			Assert.Contains("label \"Play\"", game.Screen());
			Assert.Contains("Audio: Pulse E Intro", game.Output);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void PlayOpensTheMainMapWithOnlyTheFirstLevelOpen()
	{
		using (var game = new TestGame())
		{
			game.ToLevelSelect();
			Assert.Same(LevelSelectData.MainLevelSelect, LevelSelectScene.LevelSelectData);
			var buttons = Player.Objects.Select(o => o.GetComponent<LevelButton>()).Where(b => b != null && b.Level != null).ToList();
			Assert.Equal(LevelSelectData.MainLevelSelect.LevelGraphNodesList.Count(), buttons.Count);
			Assert.Equal(new[] { "c01" }, buttons.Where(b => b.IsLevelEnabled).Select(b => b.Level.Id));
			Assert.Contains("label \"01\"", game.Screen());
			Assert.DoesNotContain("label \"02\"", game.Screen());

			// A button shown with no name and no preview shows both once they are set.
			LevelButton first = buttons[0];
			first.Name = "First";
			first.PreviewMaterial = new Material((Shader)null);
			first.UpdateState();
			game.Run("frames 1");
			Assert.Contains("label \"First\"", game.Screen());
			Assert.True(first.PreviewTexture != null && first.PreviewTexture.gameObject.activeSelf);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void ChoosingALevelLoadsItsBoardInTheGameScene()
	{
		using (var game = new TestGame())
		{
			game.ToLevelSelect();
			game.Run("send 01 OnClick", "wait 3");
			Assert.Equal("Game", Player.SceneName);
			Assert.Equal("c01", TestGame.Find<GameScene>().CurrentGame.Level.Id);
			string screen = game.Screen();
			// Every cell of the board has its tile drawn once.
			Assert.Equal(Level.Level.Width * Level.Level.Height, Regex.Matches(screen, @"sprite Tiles/\w+/default at").Count);
			Assert.Contains("sprite Tiles/Cannon/cannon", screen);
			Assert.Contains("sprite Tiles/Exit/default", screen);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void OnTheBeatTheCannonFiresAndTheParticleStepsATileAStepThroughTheTiles()
	{
		// Level 02: a cannon at column 3 of row 2 fires right; the exit is at column 5 of row 4.
		using (var game = TestGame.InLevel("02", "UnlockAllLevels"))
		{
			// A backward reflector at column 5 of row 2 turns the particle down to the exit.
			game.Run("click " + Tile(5, 2));
			Particle particle = null;
			var moves = new List<string>();
			int steps = 0;
			for (int i = 0; i < 300 && !Level.IsLevelComplete; i++)
			{
				game.Run("frames 1");
				var events = new List<BeatEvent>();
				MusicPlayer.Instance.HandleBeatEvents(events.Add);
				string last = moves.LastOrDefault();
				particle = particle ?? Particles().FirstOrDefault();
				if (particle == null) continue;
				steps += events.Count;
				if (particle.Row + "," + particle.Column == last) continue;
				// It turns up, and moves on, on a step only; the 8-bit world fires a cannon in an odd
				// column on the first step of odd beats, and it leaves the cannon at once.
				Assert.Single(events);
				Assert.True(last != null || events[0].Step == 0 && events[0].Beat % 2 == 1);
				moves.Add(particle.Row + "," + particle.Column);
			}
			// A tile a step, until the exit takes it on the last step.
			Assert.Equal(moves.Count + 1, steps);
			Assert.Equal(new[] { "2,4", "2,5", "3,5", "4,5" }, moves);
			Assert.True(Level.IsLevelComplete);
			// A reset plays the level again, look-ahead included.
			Level.Reset();
			Assert.False(Level.IsLevelComplete || Level.IsLevelCompleteInSimulation);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void ClickPlacesTheSelectedPieceAndKeysChangeTheSelection()
	{
		// Level 03 has one forward and one backward reflector; the first button starts selected.
		using (var game = TestGame.InLevel("03", "UnlockAllLevels"))
		{
			PieceButton forward = Side.PieceButtons[0], backward = Side.PieceButtons[1];
			game.Run("click " + Tile(1, 3));
			Assert.IsType<ForwardReflectorTile>(Level.AddedTiles[1, 3]);
			Assert.Equal(0, forward.Count);
			Assert.Equal("0", forward.CountLabel.text);

			game.Run("key Alpha2");
			Assert.True(backward.IsSelected && !forward.IsSelected);
			game.Run("key PageDown");
			Assert.True(forward.IsSelected && !backward.IsSelected);
			game.Run("key PageUp");
			Assert.True(backward.IsSelected && !forward.IsSelected);

			game.Run("click " + Tile(5, 3));
			Assert.IsType<BackwardReflectorTile>(Level.AddedTiles[5, 3]);
			Assert.Equal(0, backward.Count);
			// A wall is not clear: nothing is placed there.
			game.Run("click " + Tile(0, 3));
			Assert.Null(Level.AddedTiles[0, 3]);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void AlternateControlsSelectATileThenPlaceThePieceFromItsButton()
	{
		using (var game = TestGame.InLevel("03", "UnlockAllLevels", "Controls ControlsClicked", "AlternateControlScheme", "ControlsOk ControlsOkClicked"))
		{
			Assert.Contains("<AlternateControlScheme>true</AlternateControlScheme>", File.ReadAllText(game.PrefsFile));
			game.Run("click " + Tile(1, 3));
			Assert.Null(Level.AddedTiles[1, 3]);
			Assert.Contains("sprite Misc/Selector at " + Tile(1, 3).Replace(' ', ','), game.Screen());

			game.Run("send Piece2 OnPress true", "send Piece2 OnPress false", "frames 1");
			Assert.IsType<BackwardReflectorTile>(Level.AddedTiles[1, 3]);
			Assert.Equal(0, Side.PieceButtons[1].Count);
			Assert.DoesNotContain("Misc/Selector", game.Screen());
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void RResetsThePlacedPiecesAndTheirCounts()
	{
		using (var game = TestGame.InLevel("03", "UnlockAllLevels"))
		{
			game.Run("click " + Tile(1, 3));
			Assert.Equal(0, Side.PieceButtons[0].Count);
			game.Run("key R");
			Assert.Null(Level.AddedTiles[1, 3]);
			Assert.Equal(1, Side.PieceButtons[0].Count);
			Assert.Equal("1", Side.PieceButtons[0].CountLabel.text);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void WheelZoomsMiddleDragPansRightClickResetsAndLeavingTheScreenPauses()
	{
		using (var game = TestGame.InLevel("03", "UnlockAllLevels"))
		{
			float zoom = Level.ViewZoom;
			Vector2 position = Level.ViewPosition;
			game.Run("mouse 400 200", "scroll 1", "wait 0.5");
			Assert.Equal(zoom + 0.3f, Level.ViewZoom, 3);
			game.Run("scroll -1", "scroll -1", "wait 0.5");
			Assert.Equal(zoom - 0.3f, Level.ViewZoom, 3);

			// Dragging the board right moves the view left, by the screen distance in world units.
			game.Run("down 2", "frames 1", "mouse 420 200", "frames 1", "up 2", "frames 1");
			Assert.Equal(position.x - 20 * Mathf.Pow(2, 0.3f), Level.ViewPosition.x, 2);

			game.Run("click 400 200 1");
			Assert.Equal(zoom, Level.ViewZoom, 3);
			Assert.Equal(position.x, Level.ViewPosition.x, 3);

			game.Run("mouse -5 200", "frames 1");
			Assert.True(GameScene.IsPausedForOffScreen);
			Assert.Equal(0f, Time.timeScale);
			game.Run("mouse 400 200", "frames 1");
			Assert.False(GameScene.IsPausedForOffScreen);
			Assert.Equal(1f, Time.timeScale);
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void EscapePausesResumeRestoresAndThePauseVolumeSliderSetsTheVolume()
	{
		using (var game = TestGame.InLevel("03", "UnlockAllLevels"))
		{
			game.Run("key Escape", "wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("label \"Paused\"", game.Screen());

			game.Run("send Volume VolumeSliderChanged 0.2");
			Assert.Equal(0.2f, GameState.Instance.Volume);
			Assert.Equal(0.2f, AudioPlayer.Instance.Volume);

			game.Run("send Resume ResumeClicked", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("label \"Paused\"", game.Screen());
			Assert.Contains("<Volume>0.2</Volume>", File.ReadAllText(game.PrefsFile));
			game.AssertNoErrors();
		}
	}
}
