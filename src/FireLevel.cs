using UnityEngine;

/// <summary>
/// Fire world: red palette, crackling and booming sounds, and cannons that fire once a bar.
/// </summary>
public abstract class FireLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";

	private static readonly Color COLOR = ColorUtil.GetColor(TileColor.Red);
	// Four colours for the four corners: black at the top, embers of red and orange at the bottom.
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, Color.black, ColorUtil.ApplyBrightness(COLOR, .3f), ColorUtil.ApplyBrightness(ColorUtil.GetColor(TileColor.Orange), .3f) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Red, TileColor.Orange, TileColor.Yellow, TileColor.Blue, TileColor.Green, TileColor.Purple, TileColor.Turquoise, TileColor.Grey };

	private int _layer;

	private Box<AudioClip> _crackleSound;
	private Box<AudioClip> _whooshSound;
	private Box<AudioClip> _thudSound;
	private Box<AudioClip> _hissSound;
	private Box<AudioClip> _boomSound;

	public FireLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);

		_crackleSound = audioManager.LoadFxClip("fire reflector crackle");
		_whooshSound = audioManager.LoadFxClip("fire portal whoosh");
		_thudSound = audioManager.LoadFxClip("fire wall thud");
		_hissSound = audioManager.LoadFxClip("fire switch hiss");
		_boomSound = audioManager.LoadFxClip("fire exit boom");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;

		switch (_layer) {
		case 0: music = new FireL1Music(); break;
		case 1: music = new FireL2Music(); break;
		default: music = new FireL3Music(); break;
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
			sound = (AudioClip) _crackleSound;
			volume = .8f;

		} else if (tile is PortalTile) {
			// Entering a portal hides the particle before the sound; leaving plays a fifth higher.
			sound = (AudioClip) _whooshSound;
			pitch = particle.IsVisible ? 1.5f : 1;

		} else if (tile is SwitchTile || tile is SwitchGateTile || tile is LaserTile) {
			if (!(tile is LaserTile) || tile.TileData.Color != particle.Color) {
				sound = (AudioClip) _hissSound;
				volume = .7f;
			}

		} else if (tile is ExitTile) {
			sound = (AudioClip) _boomSound;
			pan = false;

		} else if (!(tile is FloorTile)) {
			sound = (AudioClip) _thudSound;
			volume = .6f;
			// Breakable blocks thud lower.
			if (tile is BreakableTile) {
				pitch = .7f;
			}
		}

		if (sound != null) {
			float xPos = 0;
			if (pan) {
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			return new AudioClipPlus(sound, volume, xPos, pitch);
		} else {
			return null;
		}
	}

	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// Every cannon fires on the first step of each bar.
		return beatEvent.Beat % 4 == 0 && beatEvent.Step == 0;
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
