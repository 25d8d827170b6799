/*
 * Draws one tile of a level: a background sprite plus pooled effect displayers, one slot per
 * effect layer of the tile. The constructor builds a hidden sprite; Reset binds the displayer to a
 * level player, grid position, layer and tile, then lets the tile initialize itself through
 * ShowBackground and PlayEffectAnimation. Recycle undoes that binding and returns effect
 * displayers to the pool, so a displayer can be reset for another tile.
 */
using UnityEngine;

public class TileDisplayer : ITileDisplayer {
    #region Fields
    private GameObject _backgroundSpriteObject;
    private OTSprite _backgroundSprite;
    /// <summary>
    /// Set by the first ShowBackground after a Reset and cleared by Recycle; while false, the
    /// sprite is hidden and not in the sprite batch.
    /// </summary>
    private bool _backgroundSpriteEnabled;
    /// <summary>
    /// Animations for the current tile's type, loaded by ResetBackgroundSprite on the first
    /// ShowBackground call.
    /// </summary>
    private AnimationPlusSet _animationSet;
    /// <summary>
    /// Slot i holds the effect displayer playing on the tile's effect layer i, or null when none is
    /// active.
    /// </summary>
    private BetterList<EffectDisplayer> _effectDisplayers;
    #endregion

    #region Constructors
    public TileDisplayer(DisplayerType displayerType) {
        DisplayerType = displayerType;

        Initialize();
    }
    #endregion

    #region Properties
    public LevelPlayer LevelPlayer {
        get;
        private set;
    }

    public int Row {
        get;
        private set;
    }

    public int Column {
        get;
        private set;
    }

    public int LayerIndex {
        get;
        private set;
    }

    public DisplayerType DisplayerType {
        get;
        private set;
    }

    public ITile Tile {
        get;
        private set;
    }

    /// <summary>
    /// Read through LevelPlayer, so only usable after Reset.
    /// </summary>
    protected OTSpriteBatch SpriteBatch {
        get { return LevelPlayer.StaticSpriteBatch; }
    }
    #endregion

    #region Methods
    public void ShowBackground(string backgroundName) {
        // The first call after Reset or Recycle positions, rotates, tints and reveals the sprite;
        // later calls only switch the frame.
        if (!_backgroundSpriteEnabled) {
            ResetBackgroundSprite();

            _backgroundSpriteEnabled = true;
        }

        AnimationPlus animation = _animationSet[backgroundName];
        _backgroundSprite.frameIndex = animation.Frameset.startFrame;
        SpriteBatch.SetSprite(_backgroundSprite);
    }

    public void PlayEffectAnimation(string animationName) {
        PlayEffectAnimation(0, animationName);
    }

    public void PlayEffectAnimation(params string[] animationNames) {
        PlayEffectAnimation(0, animationNames);
    }

    public void PlayEffectAnimation(int layer, string animationName) {
        // The displayer is fetched lazily from the pool for this layer's DisplayerType, e.g. layer
        // 0 of a CannonTile asks for a Coloured one.
        if (_effectDisplayers.buffer[layer] == null) {
            EffectDisplayer effectDisplayer = OrthelloManager.Instance.GetEffectDisplayer(Tile.EffectLayers[layer]);
            effectDisplayer.Reset(this, layer);

            _effectDisplayers.buffer[layer] = effectDisplayer;
        }

        _effectDisplayers.buffer[layer].PlayAnimation(animationName);
    }

    public void PlayEffectAnimation(int layer, params string[] animationNames) {
        if (_effectDisplayers.buffer[layer] == null) {
            EffectDisplayer effectDisplayer = OrthelloManager.Instance.GetEffectDisplayer(Tile.EffectLayers[layer]);
            effectDisplayer.Reset(this, layer);

            _effectDisplayers.buffer[layer] = effectDisplayer;
        }

        _effectDisplayers.buffer[layer].PlayAnimation(animationNames);
    }

    /// <summary>
    /// Called back when an effect finishes: the slot is freed and the displayer returned to the
    /// pool, so the next animation on that layer fetches a fresh one.
    /// </summary>
    public void EffectAnimationDone(EffectDisplayer effectDisplayer, int layer) {
        _effectDisplayers.buffer[layer] = null;
        effectDisplayer.Recycle();
        OrthelloManager.Instance.ReleaseEffectDisplayer(effectDisplayer);
    }

    public void PlayCollisionSound(IParticle particle) {
        LevelPlayer.PlayCollisionSound(particle, Tile);
    }

    public void AddTileToSimulation(ITile tile) {
        LevelPlayer.AddTileToSimulation(tile);
    }

    private void Initialize() {
        _backgroundSpriteObject = OT.CreateObject(OTObjectType.Sprite);
        _backgroundSpriteObject.name += " (TileSprite)";
        _backgroundSpriteObject.transform.parent = OrthelloManager.Instance.TileContainer.transform;

        _backgroundSprite = _backgroundSpriteObject.GetComponent<OTSprite>();
        _backgroundSprite.spriteContainer = OrthelloManager.Instance.DefaultContainer;
        _backgroundSprite.frameIndex = OrthelloManager.Instance.TileAnimations[TileType.Blank].Default.Frameset.startFrame;
        _backgroundSprite.size = Game.TileSize;
        // Coloured displayers use the tint material so ResetBackgroundSprite can colour them by
        // the tile's Color.
        _backgroundSprite.materialReference = DisplayerType == DisplayerType.Coloured ? "tint" : "transparent";
        _backgroundSprite.visible = false;
        _backgroundSpriteObject.active = false;

        _effectDisplayers = new BetterList<EffectDisplayer>();
    }

    /// <summary>
    /// Properties must be set and the tile attached before Tile.Initialize runs, since the tile
    /// then calls back into ShowBackground and PlayEffectAnimation, which read them. The list is
    /// padded with one null per effect layer, which relies on Recycle having cleared it.
    /// </summary>
    public void Reset(LevelPlayer levelPlayer, int row, int column, int layerIndex, ITile tile) {
        LevelPlayer = levelPlayer;
        Row = row;
        Column = column;
        LayerIndex = layerIndex;
        Tile = tile;
        Tile.AttachDisplayer(this);

        for (int i = 0; i < Tile.EffectLayers.Length; i++) {
            _effectDisplayers.Add(null);
        }

        Tile.Initialize();
    }

    private void ResetBackgroundSprite() {
        _backgroundSpriteObject.active = true;
        _backgroundSprite.visible = true;
        // Example: row 2, column 3 on layer 0 lands at TileAreaOffset + (192, -128) with depth -1;
        // rows grow downward and higher layers get lower depth.
        _backgroundSprite.position = LevelPlayer.TileAreaOffset + new Vector2(Column * 64f, -Row * 64f);
        _backgroundSprite.depth = -1 * (LayerIndex + 1);

        // Left, Down and Right map to 90, 180 and 270 degrees; anything else keeps 0.
        switch (Tile.TileData.Direction) {
            case TileDirection.Left:
                _backgroundSprite.rotation = 90;
                break;
            case TileDirection.Down:
                _backgroundSprite.rotation = 180;
                break;
            case TileDirection.Right:
                _backgroundSprite.rotation = 270;
                break;
            default:
                _backgroundSprite.rotation = 0;
                break;
        }

        if (DisplayerType == DisplayerType.Coloured) {
            _backgroundSprite.tintColor = ColorUtil.GetColor(Tile.TileData.Color);
        }

        _animationSet = OrthelloManager.Instance.TileAnimations[Tile.TileData.Type];
    }

    public void Recycle() {
        if (_backgroundSpriteEnabled) {
            SpriteBatch.RemoveSprite(_backgroundSprite, OrthelloManager.Instance.TileContainer);
            _backgroundSprite.visible = false;
            _backgroundSpriteObject.active = false;
            _backgroundSpriteEnabled = false;
        }

        Tile.DetachDisplayer();

        // Effect displayers that are still active are released here; finished ones already left
        // their slots null in EffectAnimationDone.
        for (int i=0;i<_effectDisplayers.size;i++) {
            EffectDisplayer effectDisplayer = _effectDisplayers.buffer[i];

            if (effectDisplayer != null) {
                effectDisplayer.Recycle();
                OrthelloManager.Instance.ReleaseEffectDisplayer(effectDisplayer);
            }
        }

        // Emptying the list lets the next Reset pad it to the new tile's layer count.
        _effectDisplayers.Clear();
    }
    #endregion
}
