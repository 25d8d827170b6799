/*
 * Gives the space world its collision sounds, colors and cannon timing on top of
 * LevelDefinitionBase. Load fills the clip fields that GetCollisionSound reads, so it must run
 * first. The layer only picks one of three music tracks. Every cannon fires whenever the beat
 * event's Step is 0.
 */
using UnityEngine;

public abstract class SpaceLevel : LevelDefinitionBase {
	private const string FLOOR_STYLE = "default";

	private static readonly Color COLOR = ColorUtil.FromRGB256(138, 0, 220);
	private static readonly Color[] EFFECT_COLORS = new Color[] { Color.black, ColorUtil.FromRGB256(59, 0, 94) };
	private static readonly TileColor[] TILE_COLORS = new TileColor[] { TileColor.Blue, TileColor.Orange, TileColor.Purple, TileColor.Green, TileColor.Red, TileColor.Turquoise, TileColor.Yellow, TileColor.Grey };
	
	private int _layer;
	
	private Box<AudioClip> fx3;
	private Box<AudioClip> openHat;
	private Box<AudioClip> semiOpenHat;
	private Box<AudioClip> bell404;
	private Box<AudioClip> laser8;
	private Box<AudioClip> beep;
	private Box<AudioClip> buzz1;
	private Box<AudioClip> end;
	private Box<AudioClip> keyG0;
	private Box<AudioClip> keyBb1;
	private Box<AudioClip> keyC1;
	private Box<AudioClip> keyD1;
	private Box<AudioClip> keyEb1;
	private Box<AudioClip> keyG1;

	public SpaceLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);
		
		fx3 = audioManager.LoadFxClip("micron space 3 d fx 3");
		openHat = audioManager.LoadFxClip("micron space 3 g open hat");
		semiOpenHat = audioManager.LoadFxClip("micron space 3 g semi open hat");
		bell404 = audioManager.LoadFxClip("micron space 3 g 404 bell");
		laser8 = audioManager.LoadFxClip("micron space 3 g laser 8");
		beep = audioManager.LoadFxClip("micron space 3 g beep");
		buzz1 = audioManager.LoadFxClip("micron space 3 g buzz 1");
		end = audioManager.LoadFxClip("micron space 3 g end");
		keyG0 = audioManager.LoadFxClip("micron space 3 f key G 0");
		keyBb1 = audioManager.LoadFxClip("micron space 3 f key Bb 1");
		keyC1 = audioManager.LoadFxClip("micron space 3 f key C 1");
		keyD1 = audioManager.LoadFxClip("micron space 3 f key D 1");
		keyEb1 = audioManager.LoadFxClip("micron space 3 f key Eb 1");
		keyG1 = audioManager.LoadFxClip("micron space 3 f key G 1");
	}
	
	protected override IMusic LoadMusic(AudioManager audioManager) {
		IMusic music = null;
		
		// Layers 0 and 1 have their own tracks, and any other layer falls to the third.
		switch (_layer) {
		case 0: music = new SpaceL1Music(); break;
		case 1: music = new SpaceL2Music(); break;
		default: music = new SpaceL3Music(); break;
		}
		
		music.Load(audioManager);
		return music;
	}
	
	/// <summary>
	/// Tiles not matched by the chain, FloorTile included, leave sound null and return null, unlike
	/// the rain world. Only the exit plays centered. Other sounds are panned by column, from -0.9
	/// at column 0 to 0.9 at the last column.
	/// </summary>
	public override AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level) {
		AudioClip sound = null;
		float volume = 1;
		bool pan = true;
		float pitch = 1;
		
		if (tile is ReflectorTile) {
			// Picks one of six keys at random, with Range excluding 6. Each higher key is played a
			// little quieter, from 0.8 for keyG0 down to 0.55 for keyG1.
			switch (UnityEngine.Random.Range(0, 6)) {
			case 0: sound = (AudioClip) keyG0; volume = .8f; break;
			case 1: sound = (AudioClip) keyBb1; volume = .75f; break;
			case 2: sound = (AudioClip) keyC1; volume = .7f; break;
			case 3: sound = (AudioClip) keyD1; volume = .65f; break;
			case 4: sound = (AudioClip) keyEb1; volume = .6f; break;
			default: sound = (AudioClip) keyG1; volume = .55f; break;
			}
			
		} else if (tile is PortalTile) {
			// A particle whose Counter is 0 and that has not fizzled gets the open hat, and any
			// other particle gets the semi-open hat.
			if (particle.Counter == 0 && !particle.IsFizzled) {
				sound = (AudioClip) openHat;
			} else {
				sound = (AudioClip) semiOpenHat;
			}
			
		} else if (tile is WallTile) {
			sound = (AudioClip) laser8;
			volume = .6f;
			
		} else if (tile is SwitchTile) {
			sound = (AudioClip) beep;
			volume = .6f;
			
		} else if (tile is SwitchGateTile) {
			sound = (AudioClip) fx3;
			volume = .6f;
			
		} else if (tile is LaserTile) {
			// A laser only sounds for a particle of another color, at 0.4 volume.
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) bell404;
				volume = .4f;
			}
			
		} else if (tile is BreakableTile) {
			sound = (AudioClip) buzz1;
			volume = .6f;
			
		} else if (tile is ExitTile) {
			sound = (AudioClip) end;
			pan = false;
		}
		
		if (sound != null) {
			float xPos = 0;
			if (pan) {
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			AudioClipPlus clip = new AudioClipPlus(sound, volume, xPos, pitch);
			return clip;
		} else {
			return null;
		}
	}
	
	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// The decision ignores the cannon and level and depends only on the step.
		return beatEvent.Step == 0;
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
