/*
 * Shared collision handling for mirror tiles: each subclass supplies ReflectParticle, mapping an
 * incoming direction to an outgoing one. A mapped direction restarts the particle, while None
 * fizzles it; in both cases the hit animation and rumble play outside simulation, and sound
 * follows playSounds.
 */
using UnityEngine;

public abstract class ReflectorTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    /// <summary>
    /// Returns TileDirection.None for directions the mirror cannot turn, which makes the particle
    /// fizzle.
    /// </summary>
    protected abstract TileDirection ReflectParticle(TileDirection particleDirection);
    
    public ReflectorTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.PlayEffectAnimation("default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        TileDirection newDirection = ReflectParticle(particle.Direction);

        if (newDirection == TileDirection.None) {
            particle.Fizzle();
        } else {
            particle.StartMove(newDirection);
        }
        
        if (!_isSimulating) {
            Displayer.PlayEffectAnimation("hit", "default");
            RumbleManager.Instance.Rumble(0.0f, 1.0f, 0.1f);
        }

        if (playSounds) {
            Displayer.PlayCollisionSound(particle);
        }
    }

    public override void StartSimulation() {
        _isSimulating = true;
    }

    public override void EndSimulation() {
        _isSimulating = false;
    }

    public override bool IsClear {
        get { return false; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }
}
