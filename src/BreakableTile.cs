/*
 * Tile that absorbs a fixed number of particle hits before letting particles through. Each
 * collision spends one hit and fizzles the particle; once hits reach zero, particles continue in
 * their own direction and IsClear turns true. StartSimulation snapshots the hit count and
 * EndSimulation restores it, so a trial run leaves the real count untouched.
 */
using UnityEngine;

public class BreakableTile : TileBase {
    #region Fields
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent
    };

    private int _startingHits;
    private int _hits;

    private bool _isSimulating;
    private int _savedHits;
    #endregion

    #region Constructors
    public BreakableTile(TileData tileData) : base(tileData) {
        // Starts at 4; the effect name "default" + hits + "h" picks the look, e.g. "default4h"
        // when fresh.
        _startingHits = 4;
        _hits = _startingHits;
    }
    #endregion

    #region Properties
    public int Hits {
        get { return _hits; }
    }
    #endregion

    #region Methods
    public override void Initialize() {
        Displayer.PlayEffectAnimation("default" + _hits + "h");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        if (_hits > 0) {
            _hits--;
            particle.Fizzle();

            if (!_isSimulating) {
                // Example: with 3 hits left the count drops to 2 and this plays "hit3" followed by
                // "default2h".
                Displayer.PlayEffectAnimation("hit" + (_hits + 1), "default" + _hits + "h");
                RumbleManager.Instance.Rumble(0.5f, 0.7f, 0.2f);
            }

            if (playSounds) {
                Displayer.PlayCollisionSound(particle);
            }
        } else {
            particle.StartMove(particle.Direction);
        }
    }

    public override void StartSimulation() {
        // The guard keeps the first snapshot if StartSimulation is called again before
        // EndSimulation.
        if (!_isSimulating) {
            _isSimulating = true;
            _savedHits = _hits;
        }
    }

    public override void EndSimulation() {
        if (_isSimulating) {
            _isSimulating = false;
            _hits = _savedHits;
        }
    }

    public override bool IsClear {
        get { return _hits == 0; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new BreakableTile(TileData);
    }
    #endregion
}
