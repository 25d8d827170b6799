/*
 * Clock-world base for level definitions. A subclass passes its layer, Load adds five clip boxes
 * to whatever the base loads, and LoadMusic turns the layer into a music track. When a particle
 * hits a tile, GetCollisionSound picks a clip, volume, pitch and a pan from the tile's column, or
 * returns null for silence. FireCannon answers, per beat event, whether a given cannon shoots, and
 * the palette and floor style are shared static values.
 */
using UnityEngine;

/// <summary>
/// Clock world: orange palette, ticking sounds, and cannons that fire once a bar, each on the beat
/// given by its row.
/// </summary>
public abstract class ClockLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";

	private static readonly Color COLOR = ColorUtil.GetColor(TileColor.Orange);
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, ColorUtil.ApplyBrightness(COLOR, .25f) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Orange, TileColor.Blue, TileColor.Yellow, TileColor.Red, TileColor.Green, TileColor.Purple, TileColor.Turquoise, TileColor.Grey };

	/// <summary>
	/// Layer 0 selects ClockL1Music; every other value, negatives included, selects ClockL2Music.
	/// </summary>
	private int _layer;

	private Box<AudioClip> _tickSound;
	private Box<AudioClip> _tockSound;
	private Box<AudioClip> _springSound;
	private Box<AudioClip> _knockSound;
	private Box<AudioClip> _chimeSound;

	public ClockLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);

		_tickSound = audioManager.LoadFxClip("clock reflector tick");
		_tockSound = audioManager.LoadFxClip("clock reflector tock");
		_springSound = audioManager.LoadFxClip("clock portal spring");
		_knockSound = audioManager.LoadFxClip("clock wall knock");
		_chimeSound = audioManager.LoadFxClip("clock exit chime");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;

		switch (_layer) {
		case 0: music = new ClockL1Music(); break;
		default: music = new ClockL2Music(); break;
		}

		music.Load(audioManager);
		return music;
	}

	/// <summary>
	/// Floor tiles, and lasers of the particle's own colour, leave sound null, so the result is
	/// null.
	/// </summary>
	public override AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level) {
		AudioClip sound = null;
		float volume = 1;
		bool pan = true;
		float pitch = 1;

		if (tile is ReflectorTile) {
			// Tick on even columns, tock on odd ones.
			sound = (AudioClip) (tile.Displayer.Column % 2 == 0 ? _tickSound : _tockSound);

		} else if (tile is PortalTile) {
			sound = (AudioClip) _springSound;
			volume = .6f;

		} else if (tile is SwitchTile || tile is SwitchGateTile) {
			sound = (AudioClip) _tockSound;
			pitch = .5f;

		} else if (tile is LaserTile) {
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) _tickSound;
				pitch = 2;
			}

		} else if (tile is ExitTile) {
			sound = (AudioClip) _chimeSound;
			pan = false;

		} else if (!(tile is FloorTile)) {
			sound = (AudioClip) _knockSound;
			volume = .6f;
		}

		if (sound != null) {
			float xPos = 0;
			if (pan) {
				// Pan runs from -0.9 at column 0 to 0.9 at the last column: on a 9-wide board,
				// column 4 gives 4 / 8 * 1.8 - 0.9 = 0.
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			return new AudioClipPlus(sound, volume, xPos, pitch);
		} else {
			return null;
		}
	}

	/// <summary>
	/// A cannon in row 5 has 5 % 4 = 1, so it fires on step 0 of beats 1, 5, 9 and so on. Rows 1
	/// and 5 therefore fire together.
	/// </summary>
	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// Each cannon fires once a bar, on the first step of the beat matching its row, like the
		// hours on a dial.
		return beatEvent.Step == 0 && beatEvent.Beat % 4 == cannonTile.Displayer.Row % 4;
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
