/*
 * Eight-bit-world base for level definitions. A subclass passes a layer that LoadMusic maps to one
 * of three tracks, and Load adds six clip boxes after the base has loaded. GetCollisionSound maps
 * the tile that was hit to a clip, volume, pitch and column-based pan, with the reflector pitch
 * rising by row. FireCannon splits cannons into two alternating groups by column, and the palette
 * and floor style are shared statics.
 */
using UnityEngine;

/// <summary>
/// Eight-bit world: blue palette, chip blips, and cannons that take turns beat by beat by the
/// parity of their column.
/// </summary>
public abstract class EightBitLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";

	private static readonly Color COLOR = ColorUtil.GetColor(TileColor.Blue);
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, ColorUtil.ApplyBrightness(COLOR, .3f) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Blue, TileColor.Yellow, TileColor.Red, TileColor.Green, TileColor.Orange, TileColor.Purple, TileColor.Turquoise, TileColor.Grey };

	/// <summary>
	/// Layers 0 and 1 pick the first two tracks; any other value picks EightBitL3Music.
	/// </summary>
	private int _layer;

	private Box<AudioClip> _reflectorSound;
	private Box<AudioClip> _portalSound;
	private Box<AudioClip> _wallSound;
	private Box<AudioClip> _switchSound;
	private Box<AudioClip> _breakSound;
	private Box<AudioClip> _exitSound;

	public EightBitLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);

		_reflectorSound = audioManager.LoadFxClip("eight bit reflector");
		_portalSound = audioManager.LoadFxClip("eight bit portal");
		_wallSound = audioManager.LoadFxClip("eight bit wall");
		_switchSound = audioManager.LoadFxClip("eight bit switch");
		_breakSound = audioManager.LoadFxClip("eight bit break");
		_exitSound = audioManager.LoadFxClip("eight bit exit");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;

		switch (_layer) {
		case 0: music = new EightBitL1Music(); break;
		case 1: music = new EightBitL2Music(); break;
		default: music = new EightBitL3Music(); break;
		}

		music.Load(audioManager);
		return music;
	}

	public override AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level) {
		AudioClip sound = null;
		float volume = 1;
		bool pan = true;
		float pitch = 1;

		if (tile is ReflectorTile) {
			// The blip rises towards the top of the board: row 0 plays an octave above the last row.
			sound = (AudioClip) _reflectorSound;
			// With a height of 9, row 0 gives 2, row 4 gives 1.5 and row 8 gives 1. Max keeps a
			// one-row board from dividing by zero, and its row 0 plays at 2.
			pitch = 2 - ((float) tile.Displayer.Row) / Mathf.Max(1, level.Height - 1);
			volume = .8f;

		} else if (tile is PortalTile) {
			sound = (AudioClip) _portalSound;
			// Hitting a portal while the particle is not visible raises the pitch to 1.5.
			pitch = particle.IsVisible ? 1 : 1.5f;

		} else if (tile is SwitchTile || tile is SwitchGateTile) {
			sound = (AudioClip) _switchSound;
			volume = .7f;

		} else if (tile is LaserTile) {
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) _wallSound;
				pitch = .5f;
			}

		} else if (tile is BreakableTile) {
			// Breakable blocks get their own sound here. In the clock and jungle worlds they fall
			// through to the wall case.
			sound = (AudioClip) _breakSound;

		} else if (tile is ExitTile) {
			sound = (AudioClip) _exitSound;
			pan = false;

		} else if (!(tile is FloorTile)) {
			sound = (AudioClip) _wallSound;
			volume = .6f;
		}

		if (sound != null) {
			float xPos = 0;
			if (pan) {
				// Exits skip this step and play centred at 0.
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			return new AudioClipPlus(sound, volume, xPos, pitch);
		} else {
			return null;
		}
	}

	/// <summary>
	/// Beat 3 and column 5 give 8 % 2 = 0, so that cannon fires; its neighbour in column 4 waits
	/// for beat 4.
	/// </summary>
	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// On the first step of each beat, cannons in even columns fire on even beats and cannons in
		// odd columns on odd beats.
		return beatEvent.Step == 0 && (beatEvent.Beat + cannonTile.Displayer.Column) % 2 == 0;
	}

	public override Color ButtonColor {
		get { return COLOR; }
	}

	public override Color[] EffectColors {
		get { return EFFECT_COLORS; }
	}

	public override TileColor[] TileColors {
		get { return TILE_COLORS; }
	}

	public override string FloorStyle {
		get { return FLOOR_STYLE; }
	}
}
