/*
 * Gives the rain world its collision sounds, colors and cannon timing on top of
 * LevelDefinitionBase. Load must run before GetCollisionSound, since it fills the clip fields the
 * collision handler reads. The layer passed to the constructor only picks the music track.
 * GetCollisionSound maps the kind of tile a particle hits to a clip, volume, pitch and stereo
 * position. FireCannon keeps a per-cannon count of quiet calls since the last shot, which Reset
 * clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class RainLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";
	
	private static readonly Color COLOR = ColorUtil.FromRGB256(127, 127, 127);
	/// <summary>
	/// The second effect color is the grey button color at quarter brightness.
	/// </summary>
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, ColorUtil.ApplyBrightness(COLOR, .25f) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Blue, TileColor.Orange, TileColor.Green, TileColor.Red, TileColor.Purple, TileColor.Turquoise, TileColor.Yellow, TileColor.Grey };

	private int _layer;
	
	private Box<AudioClip> _dropSound;
	private Box<AudioClip> _hitSound;
	private Box<AudioClip> _thunderSound;
	
	private Box<AudioClip> _kalimba1Sound;
	private Box<AudioClip> _kalimba2Sound;
	private Box<AudioClip> _kalimba3Sound;
	private Box<AudioClip> _kalimba4Sound;
	private Box<AudioClip> _kalimba5Sound;
	private Box<AudioClip> _kalimba6Sound;
	private Box<AudioClip> _kalimba7Sound;
	private Box<AudioClip> _kalimba8Sound;

	private Box<AudioClip> _hatSound;
	
	private Box<AudioClip> _bell1Sound;
	private Box<AudioClip> _bell2Sound;
	private Box<AudioClip> _bell3Sound;

	/// <summary>
	/// Counts, per cannon, the FireCannon calls since it last fired. Entries are created on first
	/// use and emptied by Reset.
	/// </summary>
	private IDictionary<CannonTile, int> _lastCannonFire = new Dictionary<CannonTile, int>();

	public RainLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);
		
		_dropSound = audioManager.LoadFxClip("micron rain 1 d drop");
		_hitSound = audioManager.LoadFxClip("micron rain 1 d hit");
		_thunderSound = audioManager.LoadFxClip("micron rain 1 d b thunder");
		
		_kalimba1Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 1");
		_kalimba2Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 2");
		_kalimba3Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 3");
		_kalimba4Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 4");
		_kalimba5Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 5");
		_kalimba6Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 6");
		_kalimba7Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 7");
		_kalimba8Sound = audioManager.LoadFxClip("micron rain 1 d b kalimba 8");
		
		_hatSound = audioManager.LoadFxClip("micron rain 1 d b hat");
		
		_bell1Sound = audioManager.LoadFxClip("micron rain 1 d b bell 1");
		_bell2Sound = audioManager.LoadFxClip("micron rain 1 d b bell 2");
		_bell3Sound = audioManager.LoadFxClip("micron rain 1 d b bell 3");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;
		
		switch (_layer) {
		case 0: music = new RainL1Music(); break;
		// Layer 0 gets the first rain track, and every other layer, negative ones included, gets
		// the second.
		default: music = new RainL2Music(); break;
		}
		
		music.Load(audioManager);
		return music;
	}

	public override void Reset() {
		base.Reset();
		
		_lastCannonFire.Clear();
	}
	
	/// <summary>
	/// The else-if order decides the sound for a tile matching several types. The last branch gives
	/// a drop to any tile not matched above except FloorTile, so floors stay silent. A LaserTile
	/// only sounds when its color differs from the particle's.
	/// </summary>
	public override AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level) {
		AudioClip sound = null;
		bool pan = true;
		float volume = 1;
		float pitch = 1;
		
		if (tile is ReflectorTile) {
			sound = (AudioClip) _hitSound;
			pitch = UnityEngine.Random.Range(.7f, 1.3f);
			
		} else if (tile is PortalTile) {
			sound = GetRandomKalimba();
			pitch = .5f;
			volume = .5f;
			
		} else if (tile is SwitchGateTile) {
			// Unity's integer Random.Range excludes its upper bound, so this picks 0, 1 or 2, one
			// per bell.
			int randInt = UnityEngine.Random.Range(0, 3);
			switch (randInt) {
			case 0: sound = (AudioClip) _bell1Sound; break;
			case 1: sound = (AudioClip) _bell2Sound; break;
			default: sound = (AudioClip) _bell3Sound; break;
			}
			pitch = UnityEngine.Random.Range(.7f, 1.3f);
			
		} else if (tile is SwitchTile) {
			sound = GetRandomKalimba();
			volume = .5f;
			
		} else if (tile is LaserTile) {
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) _dropSound;
				pitch = UnityEngine.Random.Range(1.2f, 1.4f);
			}
			
		} else if (tile is BreakableTile) {
			sound = (AudioClip) _hatSound;
			
		} else if (tile is ExitTile) {
			sound = (AudioClip) _thunderSound;
			pan = false;
		
		} else if (!(tile is FloorTile)) {
			sound = (AudioClip) _dropSound;
			pitch = UnityEngine.Random.Range(.7f, 1.3f);
		}
		
		if (sound != null) {
			float xPos = 0;
			if (pan) {
				// Maps the column to a pan from -0.9 to 0.9. With a level 11 wide, column 0 gives
				// -0.9, column 5 gives 0 and column 10 gives 0.9. The exit skips this and plays
				// centered.
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			return new AudioClipPlus(sound, volume, xPos, pitch);
		} else {
			return null;
		}
	}
	
	private AudioClip GetRandomKalimba() {
		// Range(0, 8) yields 0 to 7, one value per kalimba, so the default case is reached only by
		// 7.
		int randInt = UnityEngine.Random.Range(0, 8);
		switch (randInt) {
		case 0: return (AudioClip) _kalimba1Sound;
		case 1: return (AudioClip) _kalimba2Sound;
		case 2: return (AudioClip) _kalimba3Sound;
		case 3: return (AudioClip) _kalimba4Sound;
		case 4: return (AudioClip) _kalimba5Sound;
		case 5: return (AudioClip) _kalimba6Sound;
		case 6: return (AudioClip) _kalimba7Sound;
		default: return (AudioClip) _kalimba8Sound;
		}
	}
	
	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// Fire 1/16th of the time
		bool fire = UnityEngine.Random.Range(0, 16) == 0;
		if (fire) {
			_lastCannonFire[cannonTile] = 0;
			
		} else {
			// Besides the random shot, a cannon is forced to fire once its counter passes 16. The
			// counter is read before the increment, so a fresh cannon reads 0, 1 and so on up to
			// 17 on successive quiet calls and fires on the 18th, then restarts at 0. A random
			// shot also restarts it.
			if (!_lastCannonFire.ContainsKey(cannonTile)) {
				_lastCannonFire[cannonTile] = 0;
			}
			int lastCannonFire = _lastCannonFire[cannonTile]++;
			if (lastCannonFire > 16) {
				_lastCannonFire[cannonTile] = 0;
				fire = true;
			}
		}
		return fire;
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
