/*
 * Jungle-world base for level definitions. The layer from the subclass picks one of three tracks,
 * and Load adds five clip boxes once the base has loaded. GetCollisionSound maps the tile that was
 * hit to a clip, volume, pitch and column-based pan, with a random pitch on reflectors. FireCannon
 * fires every cannon together off the beat, and the palette and floor style are shared statics.
 */
using UnityEngine;

/// <summary>
/// Jungle world: green palette, wood and leaf sounds, and cannons that all fire off the beat.
/// </summary>
public abstract class JungleLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";

	private static readonly Color COLOR = ColorUtil.GetColor(TileColor.Green);
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, ColorUtil.ApplyBrightness(COLOR, .25f) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Green, TileColor.Yellow, TileColor.Orange, TileColor.Blue, TileColor.Red, TileColor.Turquoise, TileColor.Purple, TileColor.Grey };

	/// <summary>
	/// Layers 0 and 1 pick JungleL1Music and JungleL2Music; any other value picks JungleL3Music.
	/// </summary>
	private int _layer;

	private Box<AudioClip> _woodSound;
	private Box<AudioClip> _leavesSound;
	private Box<AudioClip> _drumSound;
	private Box<AudioClip> _shakerSound;
	private Box<AudioClip> _birdSound;

	public JungleLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);

		_woodSound = audioManager.LoadFxClip("jungle reflector wood");
		_leavesSound = audioManager.LoadFxClip("jungle portal leaves");
		_drumSound = audioManager.LoadFxClip("jungle wall drum");
		_shakerSound = audioManager.LoadFxClip("jungle switch shaker");
		_birdSound = audioManager.LoadFxClip("jungle exit bird");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;

		switch (_layer) {
		case 0: music = new JungleL1Music(); break;
		case 1: music = new JungleL2Music(); break;
		default: music = new JungleL3Music(); break;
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
			sound = (AudioClip) _woodSound;
			// The float overload of Random.Range can return either end, so each reflector hit
			// plays at a pitch between 0.8 and 1.2 that differs from hit to hit.
			pitch = UnityEngine.Random.Range(.8f, 1.2f);

		} else if (tile is PortalTile) {
			sound = (AudioClip) _leavesSound;
			volume = .6f;

		} else if (tile is SwitchTile || tile is SwitchGateTile) {
			sound = (AudioClip) _shakerSound;
			volume = .7f;

		} else if (tile is LaserTile) {
			// A laser of the particle's own colour stays silent.
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) _shakerSound;
				pitch = .6f;
			}

		} else if (tile is ExitTile) {
			sound = (AudioClip) _birdSound;
			pan = false;

		} else if (!(tile is FloorTile)) {
			// Walls, breakable blocks and cannons share the drum.
			sound = (AudioClip) _drumSound;
			volume = .6f;
		}

		if (sound != null) {
			float xPos = 0;
			if (pan) {
				// Column 0 pans to -0.9 and the last column to 0.9; exits skip this step and play
				// centred.
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			return new AudioClipPlus(sound, volume, xPos, pitch);
		} else {
			return null;
		}
	}

	/// <summary>
	/// Row, column and level are not consulted, so every cannon fires at once, on step 2 of beats
	/// 1, 3, 5 and so on.
	/// </summary>
	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// Every cannon fires on the third step of each odd beat, between the beats.
		return beatEvent.Beat % 2 == 1 && beatEvent.Step == 2;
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
