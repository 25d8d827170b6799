/*
 * Gives the white world guitar and drum collision sounds plus its colors, with no background
 * music. A progress counter, cleared by Reset, makes particular reflectors play a fixed guitar
 * phrase in order as they are hit. Those reflectors are picked by column and row, so the sounds
 * depend on the level layout. Load must run before GetCollisionSound. Yellow and orange cannons
 * fire on step 0, while the others use the base rule.
 */
using System;
using UnityEngine;

public abstract class WhiteLevel : LevelDefinitionBase {
	private static readonly Color BUTTON_COLOR = Color.white;
	private static readonly Color BG_COLOR = Color.white;
	/// <summary>
	/// The single effect color is the white background at 0.8 brightness.
	/// </summary>
	private static readonly Color[] EFFECT_COLORS = new Color[] { ColorUtil.ApplyBrightness(BG_COLOR, .8f) };
	
	private int _layer;

	private Box<AudioClip> guitar1;
	private Box<AudioClip> guitar2;
	private Box<AudioClip> guitar3;
	private Box<AudioClip> guitar4;
	private Box<AudioClip> guitar5;
	private Box<AudioClip> guitar6;
	private Box<AudioClip> guitar8;
	private Box<AudioClip> guitar13;
	private Box<AudioClip> guitar14;
	private Box<AudioClip> guitarEnd;
	private Box<AudioClip> guitarNote1;
	private Box<AudioClip> guitarNote2;
	private Box<AudioClip> guitarNote3;
	private Box<AudioClip> guitarDrumKick;
	private Box<AudioClip> guitarDrumSnare;
	private Box<AudioClip> guitarDrumClosedHat2;
	private Box<AudioClip> guitarDrumOpenHat;
	private Box<AudioClip> guitarDrumRide;
	private Box<AudioClip> guitarDrumCrash;

	/// <summary>
	/// Counts phrase hits on the scripted reflectors, rising from 0 to 8 and staying at 8 once the
	/// phrase is done.
	/// </summary>
	private int progress = 0;

	public WhiteLevel(int layer) {
		this._layer = layer;
	}

	public override void Load(AudioManager audioManager) {
		base.Load(audioManager);
		
		guitar1 = audioManager.LoadFxClip("micron guitar 1");
		guitar2 = audioManager.LoadFxClip("micron guitar 2");
		guitar3 = audioManager.LoadFxClip("micron guitar 3");
		guitar4 = audioManager.LoadFxClip("micron guitar 4");
		guitar5 = audioManager.LoadFxClip("micron guitar 5");
		guitar6 = audioManager.LoadFxClip("micron guitar 6");
		guitar8 = audioManager.LoadFxClip("micron guitar 8");
		guitar13 = audioManager.LoadFxClip("micron guitar 13");
		guitar14 = audioManager.LoadFxClip("micron guitar 14");
		guitarEnd = audioManager.LoadFxClip("micron guitar end");
		guitarNote1 = audioManager.LoadFxClip("micron guitar note 1");
		guitarNote2 = audioManager.LoadFxClip("micron guitar note 2");
		guitarNote3 = audioManager.LoadFxClip("micron guitar note 3");
		guitarDrumKick = audioManager.LoadFxClip("micron guitar drum kick");
		guitarDrumSnare = audioManager.LoadFxClip("micron guitar drum snare");
		guitarDrumClosedHat2 = audioManager.LoadFxClip("micron guitar drum closed hat 2");
		guitarDrumOpenHat = audioManager.LoadFxClip("micron guitar drum open hat");
		guitarDrumRide = audioManager.LoadFxClip("micron guitar drum ride");
		guitarDrumCrash = audioManager.LoadFxClip("micron guitar drum crash");
	}

	protected override IMusic LoadMusic(AudioManager audioManager) {
		// Every layer gets WhiteMusic, which loads nothing and supplies no segments.
		IMusic music = null;
		
		switch (_layer) {
		case 0: music = new WhiteMusic(); break;
		case 1: music = new WhiteMusic(); break;
		default: music = new WhiteMusic(); break;
		}
		
		music.Load(audioManager);
		return music;
	}

	public override void Reset() {
		// Cleared so the phrase restarts from guitar1 on replay.
		progress = 0;
		base.Reset();
	}

	public override AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level) {
		AudioClip sound = null;
		float volume = 1;
		// Panning is off by default here. Only walls, switches other than yellow or orange, switch
		// gates and breakables turn it on, so every other sound plays centered.
		bool pan = false;
		float pitch = 1;
		float xPos;

		if (tile is WallTile) {
			sound = (AudioClip) guitarDrumClosedHat2;
			pan = true;
			
		} else if (tile is ReflectorTile) {
			// Hits 0 to 3 must land on the reflector at column 20, row 16 and play guitar1 to
			// guitar4. A hit on that reflector after progress reaches 4 falls through to the last
			// case instead.
			if (progress < 4 && tile.Displayer.Column == 20 && tile.Displayer.Row == 16) {
				switch (progress++) {
				case 0: sound = (AudioClip) guitar1; break;
				case 1: sound = (AudioClip) guitar2; break;
				case 2: sound = (AudioClip) guitar3; break;
				default: sound = (AudioClip) guitar4; break;
				}
			} else if (progress >= 4 && progress < 8 && tile.Displayer.Column == 1 && tile.Displayer.Row == 1) {
				switch (progress++) {
				case 4: sound = (AudioClip) guitar5; break;
				case 5: sound = (AudioClip) guitar6; break;
				case 6: sound = (AudioClip) guitar5; break;
				default: sound = (AudioClip) guitar8; break;
				}
			} else if (progress >= 8 && (tile.Displayer.Column == 15 && tile.Displayer.Row == 6 || tile.Displayer.Column == 15 && tile.Displayer.Row == 11 || tile.Displayer.Column == 11 && tile.Displayer.Row == 11)) {
				switch (UnityEngine.Random.Range(0, 3)) {
				case 0: sound = (AudioClip) guitarNote1; break;
				case 1: sound = (AudioClip) guitarNote2; break;
				case 2: sound = (AudioClip) guitarNote3; break;
				}
				volume = .7f;
			} else {
				// Any other reflector hit plays note 1 at a random pitch from 0.5 to 2.
				sound = (AudioClip) guitarNote1;
				pitch = UnityEngine.Random.Range(.5f, 2f);
			}
			
		} else if (tile is SwitchTile) {
			// Yellow switches give the kick and orange switches the snare, while every other color
			// gives the panned open hat.
			if (tile.TileData.Color == TileColor.Yellow) {
				sound = (AudioClip) guitarDrumKick;
				volume = .7f;
			} else if (tile.TileData.Color == TileColor.Orange) {
				sound = (AudioClip) guitarDrumSnare;
				volume = .7f;
			} else {
				sound = (AudioClip) guitarDrumOpenHat;
				pan = true;
			}
			
		} else if (tile is SwitchGateTile) {
			sound = (AudioClip) guitarDrumRide;
			volume = .7f;
			pan = true;
			
		} else if (tile is LaserTile) {
			if (tile.TileData.Color != particle.Color) {
				sound = (AudioClip) guitarNote1;
				pitch = UnityEngine.Random.Range(.1f, .3f);
				volume = .5f;
			}
			
		} else if (tile is PortalTile) {
			// Only the portals at (6, 11) and (11, 6) play guitar13 or guitar14. A particle gets
			// guitar14 when its Counter is 0 and it has not fizzled.
			if (tile.Displayer.Column == 6 && tile.Displayer.Row == 11 || tile.Displayer.Column == 11 && tile.Displayer.Row == 6) {
				if (particle.Counter == 0 && !particle.IsFizzled) {
					sound = (AudioClip) guitar14;
				} else {
					sound = (AudioClip) guitar13;
				}
			} else {
				sound = (AudioClip) guitarNote1;
				pitch = UnityEngine.Random.Range(.5f, 2f);
			}
			
		} else if (tile is BreakableTile) {
			sound = (AudioClip) guitarDrumCrash;
			pan = true;
			
		} else if (tile is ExitTile) {
			sound = (AudioClip) guitarEnd;

		} else if (tile is FloorTile) {
			// No sound for FloorTiles
		}

		if (sound != null) {
			xPos = 0;
			if (pan) {
				// Column 0 maps to -0.9 and the last column to 0.9. With width 21, column 20 gives
				// 20 / 20 * 1.8 - 0.9 = 0.9.
				xPos = ((float) tile.Displayer.Column) / (level.Width-1) * 1.8f - .9f;
			}
			AudioClipPlus clip = new AudioClipPlus(sound, volume, xPos, pitch);
			return clip;
			
		} else {
			return null;
		}
	}

	public override bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile) {
		// Yellow and orange cannons fire whenever Step is 0, and the others defer to
		// LevelDefinitionBase.
		if (cannonTile.TileData.Color == TileColor.Yellow || cannonTile.TileData.Color == TileColor.Orange) {
			return beatEvent.Step == 0;
		} else {
			return base.FireCannon(beatEvent, level, cannonTile);
		}
	}

	public override Color ButtonColor {
		get { return BUTTON_COLOR; }
	}

	public override Color BgColor {
		get { return BG_COLOR; }
	}
	
	public override Color[] EffectColors {
		get { return EFFECT_COLORS; }
	}
}
