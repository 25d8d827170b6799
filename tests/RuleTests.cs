// Rule tests: the level loader, the tiles' collision rules, the look-ahead, the level graphs and the
// audio classes, through the game's own classes (and the running game where the rule needs it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TileDirection;

public class RuleTests
{
	static readonly TileColor[] Palette = { TileColor.Red, TileColor.Green, TileColor.Purple };

	static string Kinds(Layer layer, int row)
	{
		return string.Join(" ", Enumerable.Range(0, layer.Width).Select(x => layer.Tiles[x, row] == null ? "-" : layer.Tiles[x, row].GetType().Name.Replace("Tile", "")));
	}

	[Fact]
	public void LevelLoaderReadsTileDigitsAndModifiersAfterTheHeader()
	{
		Level level = LevelLoader.LoadLevel("PULSE\r\n\r\n12345678\r\n9ABCDEF0\r\n~C2~D3D~G1~S3B~C1A11111\r\nE1111111\r\n", Palette);
		Layer layer = level.Layers.Single();
		Assert.Equal(8, level.Width);
		Assert.Equal(4, level.Height);
		Assert.Equal("Floor BlockedFloor BlockedFloor - Wall Wall Wall -", Kinds(layer, 0));
		Assert.Equal("Wall Switch SwitchGate Laser Cannon Exit Breakable -", Kinds(layer, 1));
		Assert.Equal(TileType.Arrow, layer.Tiles[2, 0].TileData.Type);
		// A modifier holds for every later tile, across rows; ~C indexes the palette.
		TileData cannon = layer.Tiles[0, 2].TileData, gate = layer.Tiles[1, 2].TileData, sw = layer.Tiles[2, 2].TileData, exit = layer.Tiles[0, 3].TileData;
		Assert.Equal(new object[] { TileColor.Purple, Left }, new object[] { cannon.Color, cannon.Direction });
		Assert.Equal(new object[] { TileColor.Purple, TileGateType.StartsOpen, TileSwitchType.ReverseRegular }, new object[] { gate.Color, gate.GateType, gate.SwitchType });
		Assert.Equal(new object[] { TileColor.Green, Left, TileSwitchType.ReverseRegular }, new object[] { sw.Color, sw.Direction, sw.SwitchType });
		Assert.Equal(new object[] { TileColor.Green, Left, TileGateType.StartsOpen }, new object[] { exit.Color, exit.Direction, exit.GateType });
	}

	[Fact]
	public void LevelLoaderSplitsLayersOnBlankLines()
	{
		Level level = LevelLoader.LoadLevel("\n1111\n1111\n\n0E00\n0000\n\n\n", Palette);
		Assert.Equal(2, level.Layers.Count);
		Assert.All(level.Layers, l => Assert.Equal(new[] { 4, 2 }, new[] { l.Width, l.Height }));
		Assert.Equal("Floor Floor Floor Floor", Kinds(level.Layers[0], 1));
		Assert.Equal("- Exit - -", Kinds(level.Layers[1], 0));
	}

	[Theory]
	[InlineData("~C31")] // a colour past the palette
	[InlineData("111\n11")] // a row shorter than the first
	public void LevelLoaderRejectsBadCode(string code)
	{
		Assert.ThrowsAny<Exception>(() => LevelLoader.LoadLevel(code, Palette));
	}

	// A particle standing on (row, column), moving in the direction given, as LevelPlayer hands it to a tile.
	static SimulatedParticle Moving(TileDirection direction, int row = 5, int column = 5)
	{
		var particle = new SimulatedParticle { IsVisible = true };
		particle.StartMove(direction);
		particle.Teleport(row, column);
		return particle;
	}

	// A look-ahead collision (in simulation, so no display or rumble).
	static SimulatedParticle Hit(ITile tile, SimulatedParticle particle)
	{
		tile.StartSimulation();
		tile.HandleParticleCollision(particle, false);
		return particle;
	}

	// How a tile sends on particles coming Up, Right, Down and Left: the direction they leave in,
	// having moved one tile that way, or '-' when destroyed.
	static string Turns(ITile tile)
	{
		string turns = "";
		foreach (TileDirection direction in new[] { Up, Right, Down, Left })
		{
			SimulatedParticle p = Hit(tile, Moving(direction));
			bool stepped = p.Row == 5 + (p.Direction == Down ? 1 : p.Direction == Up ? -1 : 0) && p.Column == 5 + (p.Direction == Right ? 1 : p.Direction == Left ? -1 : 0);
			turns += p.IsFizzled ? "-" : stepped ? p.Direction.ToString().Substring(0, 1) : "?";
		}
		return turns;
	}

	[Fact]
	public void ReflectorsTurnParticlesByTheirKind()
	{
		Assert.Equal("RULD", Turns(new ForwardReflectorTile()));
		Assert.Equal("LDRU", Turns(new BackwardReflectorTile()));
		Assert.Equal("D-U-", Turns(new HorizontalReflectorTile()));
		Assert.Equal("-L-R", Turns(new VerticalReflectorTile()));
	}

	[Fact]
	public void TilesPassStopOrFireParticlesByTheirRule()
	{
		Assert.Equal("URDL", Turns(new FloorTile(new TileData())));
		// A simulated particle is blue: a laser lets its own colour through only.
		Assert.Equal("URDL", Turns(new LaserTile(new TileData { Color = TileColor.Blue })));
		Assert.Equal("----", Turns(new LaserTile(new TileData { Color = TileColor.Red })));
		Assert.Equal("----", Turns(new WallTile(new TileData())));
		Assert.Equal("----", Turns(new ExitTile(new TileData())));
		var cannon = new CannonTile(new TileData { Direction = Left });
		Assert.Equal("----", Turns(cannon));
		SimulatedParticle fired = Hit(cannon, Moving(None));
		Assert.Equal(new[] { 5, 4 }, new[] { fired.Row, fired.Column });
		Assert.Equal(Left, fired.Direction);
		var breakable = new BreakableTile(new TileData());
		Assert.Equal("----", Turns(breakable));
		Assert.True(breakable.IsClear);
		Assert.Equal("URDL", Turns(breakable));
	}

	static bool IsOpen(SwitchGateTile gate)
	{
		var probe = Moving(Right);
		gate.HandleParticleCollision(probe, false);
		return !probe.IsFizzled;
	}

	// The gate's state after each switch press: R regular, V reverse regular, T toggles; 0 clears
	// the all-pressed count as each beat does.
	static string Presses(TileGateType gateType, TileSwitchType gateSwitchType, string presses)
	{
		var gate = new SwitchGateTile(new TileData { GateType = gateType, SwitchType = gateSwitchType }) { RequiredActivations = 2 };
		gate.StartSimulation();
		string states = "";
		foreach (char press in presses)
		{
			if (press == '0')
			{
				gate.ResetActivations();
				continue;
			}
			var type = press == 'R' ? TileSwitchType.Regular : press == 'V' ? TileSwitchType.ReverseRegular : TileSwitchType.Toggles;
			gate.Activate(new SwitchTile(new TileData { SwitchType = type }));
			states += IsOpen(gate) ? "o" : "c";
		}
		return states;
	}

	[Fact]
	public void GatesFollowTheSwitchTypes()
	{
		Assert.Equal("ooccoc", Presses(TileGateType.StartsClosed, TileSwitchType.Regular, "RRVVTT"));
		Assert.Equal("ccooc", Presses(TileGateType.StartsOpen, TileSwitchType.Regular, "RRVVT"));
		// An all-pressed gate changes once, when its count of presses in a beat reaches the switches.
		Assert.Equal("coo", Presses(TileGateType.StartsClosed, TileSwitchType.AllPressed, "TTT"));
		Assert.Equal("occ", Presses(TileGateType.StartsOpen, TileSwitchType.AllPressed, "RRR"));
		Assert.Equal("cco", Presses(TileGateType.StartsClosed, TileSwitchType.AllPressed, "R0RR"));
	}

	[Fact]
	public void LeavingSimulationRestoresHitsAndGatesHoweverOftenItWasEntered()
	{
		var breakable = new BreakableTile(new TileData());
		Hit(breakable, Moving(Down));
		Hit(breakable, Moving(Down));
		Assert.Equal(2, breakable.Hits);
		breakable.EndSimulation();
		breakable.EndSimulation();
		Assert.Equal(4, breakable.Hits);

		var gate = new SwitchGateTile(new TileData { SwitchType = TileSwitchType.AllPressed }) { RequiredActivations = 3 };
		var press = new SwitchTile(new TileData());
		gate.Activate(press);
		gate.StartSimulation();
		gate.Activate(press);
		gate.StartSimulation();
		gate.Activate(press);
		Assert.True(IsOpen(gate));
		gate.EndSimulation();
		gate.EndSimulation();
		Assert.False(IsOpen(gate));
		gate.Activate(press); // the second real press of three
		Assert.False(IsOpen(gate));
	}

	static T TileAt<T>(int column, int row) where T : class
	{
		return TestGame.Find<LevelPlayer>().Level.Layers[0].Tiles[column, row] as T;
	}

	// Plays until a live particle has moved onto the tile and is yet to hit it; the look-ahead
	// has then simulated that hit.
	static void PlayUntilParticleAt(TestGame game, int column, int row)
	{
		for (int frame = 0; frame < 600; frame++)
		{
			game.Run("frames 1");
			if (Player.Objects.Select(o => o.GetComponent<Particle>()).Any(p => p != null && p.gameObject.active && p.Row == row && p.Column == column)) return;
		}
		Assert.Fail("no particle reached " + column + "," + row);
	}

	static string PlayOneStep(TestGame game)
	{
		return game.Run("frames " + (Mathf.CeilToInt(MusicPlayer.Instance.StepTime * 60) + 1));
	}

	[Fact]
	public void TheLookAheadLeavesTheLevelsTilesAsTheyWere()
	{
		// Level 13 (c11): a cannon fires down at a breakable block at column 2, row 3. R resets the
		// tiles that earlier particles hit.
		using (var game = TestGame.InLevel("13", "UnlockAllLevels"))
		{
			game.Run("key R");
			var breakable = TileAt<BreakableTile>(2, 3);
			PlayUntilParticleAt(game, 2, 3);
			Assert.Equal(4, breakable.Hits);
			// The hit's sound, queued by the look-ahead, plays as the hit happens.
			Assert.Contains("Audio: fire wall thud", PlayOneStep(game));
			Assert.Equal(3, breakable.Hits);
			game.AssertNoErrors();
		}
		// Level 32 (n201): a cannon fires down at a switch at column 3, row 4, which closes the
		// open gate of its colour at column 6, row 3.
		using (var game = TestGame.InLevel("32", "UnlockAllLevels"))
		{
			game.Run("key R");
			var gate = TileAt<SwitchGateTile>(6, 3);
			PlayUntilParticleAt(game, 3, 4);
			Assert.True(IsOpen(gate));
			PlayOneStep(game);
			Assert.False(IsOpen(gate));
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void AnAllPressedGateCountsTheSwitchesOfItsColourAfterEveryReset()
	{
		// Level 36 (n304): the all-pressed gate at column 6, row 1 has two switches of its colour.
		using (var game = TestGame.InLevel("36", "UnlockAllLevels"))
		{
			Assert.Equal(2, TileAt<SwitchGateTile>(6, 1).RequiredActivations);
			game.Run("key R");
			Assert.Equal(2, TileAt<SwitchGateTile>(6, 1).RequiredActivations);
		}
	}

	[Fact]
	public void PortalsSendAParticleToTheirPartnerAndLetItOutTwoStepsLater()
	{
		// Level 10 (n103): an 8x6 board whose tile (column c, row r) shows at screen (136 + 64c, 400 - 64r).
		using (var game = TestGame.InLevel("10", "UnlockAllLevels"))
		{
			LevelPlayer player = TestGame.Find<LevelPlayer>();
			game.Run("click 392 272");
			var entry = (PortalTile)player.AddedTiles[4, 2];
			Assert.True(Hit(entry, Moving(Right, 2, 4)).IsFizzled); // no partner yet
			game.Run("click 456 144");
			var exit = (PortalTile)player.AddedTiles[5, 4];
			SimulatedParticle particle = Hit(entry, Moving(Right, 2, 4));
			Assert.Equal(new object[] { 4, 5, false, false }, new object[] { particle.Row, particle.Column, particle.IsVisible, particle.IsFizzled });
			Hit(exit, particle);
			Assert.Equal(new object[] { 4, 5, false }, new object[] { particle.Row, particle.Column, particle.IsVisible });
			Hit(exit, particle);
			Assert.Equal(new object[] { 4, 6, true, Right }, new object[] { particle.Row, particle.Column, particle.IsVisible, particle.Direction });
			game.AssertNoErrors();
		}
	}

	[Fact]
	public void LevelGraphsNumberEachLevelOnceAndOnwardAlongTheirTiers()
	{
		foreach (LevelGraph graph in new[] { LevelGraph.CreateDefaultGraph(), LevelGraph.CreateBonusGraph() })
		{
			LevelGraphNode[][] tiers = graph.GetNodesByTier().Select(t => t.ToArray()).ToArray();
			LevelGraphNode[] nodes = tiers.SelectMany(t => t).ToArray();
			Assert.Equal(new[] { graph.RootNode }, tiers[0]);
			Assert.All(tiers, t => Assert.Equal(t.Length, t.Distinct().Count()));
			Assert.Equal(Enumerable.Range(1, nodes.Length), nodes.Select(n => n.Number).OrderBy(n => n));
			Assert.All(nodes, n => Assert.Equal(n.Number, n.LevelDefinition.Number));
			Assert.All(nodes, n => Assert.All(n.NextNodes, next => Assert.True(next.Number > n.Number, n.LevelDefinition.Id + " leads back")));
			for (int i = 1; i < tiers.Length; i++) Assert.Equal(tiers[i - 1].SelectMany(n => n.NextNodes).Distinct(), tiers[i]);
		}
	}

	[Fact]
	public void LevelSelectDataCountsItsLevels()
	{
		Assert.Equal(new object[] { 51, "c99", 51 }, new object[] { LevelSelectData.MainLevelSelect.LevelCount, LevelSelectData.MainLevelSelect.LastLevelId, LevelSelectData.MainLevelSelect.LevelGraphNodesList.Count() });
		Assert.Equal(new object[] { 12, "b08", 12 }, new object[] { LevelSelectData.BonusLevelSelect.LevelCount, LevelSelectData.BonusLevelSelect.LastLevelId, LevelSelectData.BonusLevelSelect.LevelGraphNodesList.Count() });
		LevelSelectData local = LevelSelectData.LocalLevelSelect;
		local.ReloadLevelGraph(LevelGraph.CreateSimpleGraph(new ILevelDefinition[0]));
		Assert.Equal(new object[] { 0, null, 0 }, new object[] { local.LevelCount, local.LastLevelId, local.LevelGraphNodesList.Count() });
	}

	[Fact]
	public void GameStateFallsBackToDefaultsOnSavedDataThatIsNotXml()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		File.WriteAllText(prefs, "GameState\ts\t<GameState><Volume>0.9</Volume>\n");
		using (var game = new TestGame(prefs))
		{
			game.ToMainMenu();
			Assert.Equal(0.5f, GameState.Instance.Volume);
			Assert.Empty(GameState.Instance.LevelsCompleted);
			Assert.Contains("Error: Failed to load GameState", game.Output);
			Assert.Equal(1, Debug.ErrorCount);
		}
	}

	class Silence : IMusic
	{
		public IMusicSegment GetNextSegment(bool end = false) { return null; }
		public void Load(AudioManager audioManager) { }
		public float BeatTime { get { return 0.5f; } }
	}

	[Fact]
	public void MusicPlayerCountsStepsFromBarZeroAndHandsEveryCallerTheSameEvents()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			MusicPlayer music = MusicPlayer.Instance;
			music.Play(new Silence());
			var first = new List<BeatEvent>();
			var second = new List<BeatEvent>();
			for (int frame = 0; frame < 240; frame++) // 4 s at 120 bpm: two bars of 16 steps
			{
				game.Run("frames 1");
				music.HandleBeatEvents(first.Add);
				music.HandleBeatEvents(second.Add);
			}
			Assert.Equal(Enumerable.Range(0, 32).Select(s => new BeatEvent(s / 16, s / 4 % 4, s % 4)), first);
			Assert.Equal(first, second);
		}
	}

	[Fact]
	public void AQueuedSoundPlaysOnceWhenTheNextStepBegins()
	{
		using (var game = new TestGame())
		{
			game.ToMainMenu();
			AudioManager audio = AudioManager.Get("RuleTests");
			Box<AudioClip> clip = audio.LoadFxClip("eight bit wall");
			audio.LoadAndUnload();
			MusicPlayer music = MusicPlayer.Instance;
			music.Play(new Silence());
			game.Run("frames 1"); // step 0
			music.AddSoundOnNextBeat(new AudioClipPlus((AudioClip)clip, 1, 0, 1));
			int steps = 0;
			string played;
			do
			{
				played = game.Run("frames 1");
				music.HandleBeatEvents(e => steps++);
				Assert.True(steps > 0 || !played.Contains("eight bit wall"), "played before the step");
			} while (steps == 0);
			Assert.Contains("Audio: eight bit wall", played);
			Assert.DoesNotContain("Audio: eight bit wall", game.Run("wait 1"));
		}
	}

	[Fact]
	public void AudioManagerLoadsWhatWasRegisteredAndLetsGoOfTheRest()
	{
		AudioManager audio = AudioManager.Get("RuleTests.Load");
		Box<AudioClip> wall = audio.LoadFxClip("eight bit wall"), exit = audio.LoadFxClip("eight bit exit"), missing = audio.LoadFxClip("no such clip");
		Assert.Same(wall, audio.LoadFxClip("eight bit wall"));
		Assert.Null((AudioClip)wall);
		audio.LoadAndUnload();
		AudioClip wallClip = (AudioClip)wall;
		Assert.Equal(new[] { "eight bit wall", "eight bit exit" }, new[] { wallClip.name, ((AudioClip)exit).name });
		Assert.Null((AudioClip)missing);
		// The next round registers the wall clip only.
		audio.LoadFxClip("eight bit wall");
		audio.LoadAndUnload();
		Assert.Same(wallClip, (AudioClip)wall);
		Assert.Null((AudioClip)exit);
		Box<AudioClip> exitAgain = audio.LoadFxClip("eight bit exit");
		Assert.NotSame(exit, exitAgain);
		audio.LoadAndUnload();
		Assert.NotNull((AudioClip)exitAgain);
	}
}
