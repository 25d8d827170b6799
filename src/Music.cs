/*
 * Defines background music as a sequence of segments that a player requests one at a time through
 * GetNextSegment, after Load has loaded every segment through the AudioManager. OnePartMusic hands
 * back its loop on each request. ThreePartMusic hands back its intro once and then the loop, and
 * on an end request gives its outro or null. TwoPartMusic is a three-part piece with no outro. The
 * per-track classes only fix the tempo, clip names and lengths passed to these bases.
 */
using UnityEngine;

public class OnePartMusic : Music {
	private IMusicSegment _loopSegment;
	private bool _introPlayed;
	
	public OnePartMusic(int bpm, string loop, float loopLength) : base(bpm) {
		this._loopSegment = new MusicSegment(loop, loopLength);
	}
	
	/// <summary>
	/// Every non-end request returns the same loop segment, and an end request returns null because
	/// a one-part piece has no outro.
	/// </summary>
	public override IMusicSegment GetNextSegment(bool end) {
		if (end) {
			return null;
		} else {
			return _loopSegment;
		}
	}
	
	public override void Load(AudioManager audioManager) {
		_loopSegment.Load(audioManager);
	}
}

public class ThreePartMusic : Music {
	private IMusicSegment _introSegment;
	private IMusicSegment _loopSegment;
	private IMusicSegment _outroSegment;
	private bool _introPlayed;
	
	public ThreePartMusic(int bpm, string intro, string loop, string outro, float introLength, float loopLength) : base(bpm) {
		this._introSegment = new MusicSegment(intro, introLength);
		this._loopSegment = new MusicSegment(loop, loopLength);
		if (outro != null) {
			// The outro gets a length of -1 instead of a given length. It is only created when an
			// outro name is supplied, so GetNextSegment and Load both check it for null.
			this._outroSegment = new MusicSegment(outro, -1);
		}
	}
	
	/// <summary>
	/// Stateful: the first non-end call sets _introPlayed and returns the intro, and each later
	/// non-end call returns the loop. For example, calls with false, false, true yield intro, loop,
	/// then the outro, or null when there is none. An end request leaves _introPlayed untouched.
	/// </summary>
	public override IMusicSegment GetNextSegment(bool end) {
		if (end) {
			if (_outroSegment != null) {
				return _outroSegment;
			} else {
				return null;
			}
		} else {
			if (!_introPlayed) {
				_introPlayed = true;
				return _introSegment;
			} else {
				return _loopSegment;
			}
		}
	}
	
	public override void Load(AudioManager audioManager) {
		_introSegment.Load(audioManager);
		_loopSegment.Load(audioManager);
		if (_outroSegment != null) {
			_outroSegment.Load(audioManager);
		}
	}
}
public class TwoPartMusic : ThreePartMusic {
	
	/// <summary>
	/// Passing null as the outro leaves _outroSegment unset, so an end request returns null.
	/// </summary>
	public TwoPartMusic(int bpm, string intro, string loop, float introLength, float loopLength) : base(bpm, intro, loop, null, introLength, loopLength) {
	}
}

///// Individual tracks /////
// Title
public class TitleMusic : TwoPartMusic {
	public TitleMusic() : base(140, "Pulse E Intro", "Pulse E Middle", 6.857f, 13.714f) {}
}
// 8bit
public class EightBitL1Music : OnePartMusic {
	public EightBitL1Music() : base(150, "8bit Loop 1", 3.2f) {}
}
public class EightBitL2Music : OnePartMusic {
	public EightBitL2Music() : base(150, "8bit Loop 2", 3.2f) {}
}
public class EightBitL3Music : OnePartMusic {
	public EightBitL3Music() : base(150, "8bit Loop 4", 12.8f) {}
}
// Jungle
public class JungleL1Music : OnePartMusic {
	public JungleL1Music() : base(110, "Pulse H 2 bg 1 loop", 2.182f) {}
}
public class JungleL2Music : OnePartMusic {
	public JungleL2Music() : base(110, "Pulse H 2 bg 2 loop", 2.182f) {}
}
public class JungleL3Music : OnePartMusic {
	public JungleL3Music() : base(110, "Pulse H 2 bg 3 loop", 17.454f) {}
}
// Fire
public class FireL1Music : OnePartMusic {
	public FireL1Music() : base(100, "Pulse L4 Loop", 2.4f) {}
}
public class FireL2Music : TwoPartMusic {
	public FireL2Music() : base(100, "Pulse L4 2 Intro", "Pulse L4 2 Loop", 2.4f, 9.6f) {}
}
public class FireL3Music : TwoPartMusic {
	public FireL3Music() : base(100, "Pulse L4 3 Intro", "Pulse L4 3 Loop", 2.4f, 9.6f) {}
}
// Rain
public class RainL1Music : OnePartMusic {
	public RainL1Music() : base(120, "micron rain 1 d bg rain loop", 2) {}
}
public class RainL2Music : OnePartMusic {
	public RainL2Music() : base(120, "micron rain 1 d bg loop", 16) {}
}
// Space
public class SpaceL1Music : TwoPartMusic {
	public SpaceL1Music() : base(95, "space bg 1 intro", "space bg 1 loop", 2.526f, 20.221f) {}
}
public class SpaceL2Music : TwoPartMusic {
	public SpaceL2Music() : base(95, "space bg 2 intro", "space bg 2 loop", 2.526f, 20.221f) {}
}
public class SpaceL3Music : TwoPartMusic {
	public SpaceL3Music() : base(95, "space bg 3 intro", "space bg 3 loop", 2.526f, 20.221f) {}
}
// Clock
public class ClockL1Music : OnePartMusic {
	public ClockL1Music() : base(90, "micron clock 4 h bg 0 loop", 5.333f) {}
}
public class ClockL2Music : OnePartMusic {
	public ClockL2Music() : base(90, "micron clock 4 h bg 4 loop", 5.333f) {}
}
// White
public class WhiteMusic : Music {
	public WhiteMusic() : base(60) {}

	public override IMusicSegment GetNextSegment(bool end) {
		// No background music for the white world
		return null;
	}

	/// <summary>
	/// Nothing to load, since GetNextSegment never hands out a segment.
	/// </summary>
	public override void Load(AudioManager audioManager) {
	}
}
// Groovy
public class GroovyMusic : OnePartMusic {
	public GroovyMusic() : base(95, "micron space 4 a bg loop 1", 10.105f) {}
}
