/// <summary>
/// Portal that moves a visible particle to another portal of the same colour. The first match found
/// scanning AddedTiles receives the particle, which is hidden with Counter set to 2; while hidden,
/// each collision handled here counts down, and at zero the particle reappears and continues in its
/// old direction. With no matching partner the particle fizzles.
/// </summary>
public class PortalTile : TileBase {
    private static readonly TileData TILE_DATA = new TileData() {
        Type = TileType.Portal,
        Color = TileColor.Blue
    };

    /// <summary>
    /// Both effect layers are transparent; layer 1 carries the hit flash.
    /// </summary>
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent,
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    public PortalTile() : this(TILE_DATA) { }
    public PortalTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.PlayEffectAnimation("default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        if (particle.IsVisible) {
            // Lets the outer loop stop once the inner loop has found a partner, since break only
            // leaves the inner loop.
            bool teleported = false;
            Level level = Displayer.LevelPlayer.Level;

            for (int r = 0; r < level.Width; r++) {
                for (int c = 0; c < level.Height; c++) {
                    PortalTile portalTile = Displayer.LevelPlayer.AddedTiles[r, c] as PortalTile;

                    // This excludes the entry portal itself, and the colour test pairs only
                    // portals of equal colour; with three blue portals, the one met first in scan
                    // order wins.
                    if (portalTile != null && portalTile != this && portalTile.TileData.Color == TileData.Color) {
                        particle.Teleport(portalTile.Displayer.Row, portalTile.Displayer.Column);
                        particle.IsVisible = false;
                        // Example: Counter 2 becomes 1 on the next hidden collision and 0 on the
                        // one after, when the particle reappears.
                        particle.Counter = 2;
                        teleported = true;
                        break;
                    }
                }

                if (teleported) {
                    break;
                }
            }

            if (!teleported) {
                particle.Fizzle();
            }

            if (!_isSimulating) {
                Displayer.PlayEffectAnimation(1, "hit", null);
                RumbleManager.Instance.Rumble(0.0f, 0.6f, 0.15f);
            }

            if (playSounds) {
                Displayer.PlayCollisionSound(particle);
            }
        } else {
            particle.Counter--;

            if (particle.Counter == 0) {
                particle.IsVisible = true;
                particle.StartMove(particle.Direction);

                if (!_isSimulating) {
                    Displayer.PlayEffectAnimation(1, "hit", null);
                    RumbleManager.Instance.Rumble(0.4f, 0.0f, 0.15f);
                }

                if (playSounds) {
                    Displayer.PlayCollisionSound(particle);
                }
            }
        }
    }

    /// <summary>
    /// Plays only the hit flash; moving particles is done in HandleParticleCollision.
    /// </summary>
    public void Teleport() {
        if (!_isSimulating) {
            Displayer.PlayEffectAnimation(1, "hit", null);
        }
    }

    public override void StartSimulation() {
        _isSimulating = true;
    }

    public override void EndSimulation() {
        _isSimulating = false;
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new PortalTile(TileData);
    }
}
