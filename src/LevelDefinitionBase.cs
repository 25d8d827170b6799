/*
 * Base for a level's definition: it loads the layout from a text resource along with the music,
 * keeps the parsed layout as a prototype and hands out fresh copies. It also supplies default
 * cannon timing, colors and floor style for subclasses to override. Load must run before
 * CreateLevel, since only Load sets the prototype.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelDefinitionBase : ILevelDefinition
{
    #region Constants
    private const string LEVELS_PATH = "Levels/";
    private const string DEFAULT_FLOOR_STYLE = "default";
    #endregion

    #region Fields
    private Level _levelPrototype;
    #endregion

    #region Constructors
    protected LevelDefinitionBase() { }
    #endregion

    #region Properties
    public virtual string Name { get { return string.Empty; } }
    public virtual int Number { get; set; }
    public abstract string Id { get; }
    public abstract AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level);
    public IMusic Music { get; private set; }
    public abstract IDictionary<PieceType, int> Pieces { get; }
    public abstract Color ButtonColor { get; }
    public abstract Color[] EffectColors { get; }
    #endregion

    #region Methods

    // Default Tile Colors
    static readonly TileColor[] DEFAULT_TILE_COLORS = new[]
    {
        TileColor.Blue, TileColor.Red, TileColor.Green, TileColor.Yellow,
        TileColor.Orange, TileColor.Purple, TileColor.Turquoise, TileColor.Grey
    };

    public virtual void Load(AudioManager audioManager)
    {
        _levelPrototype = LoadLevelPrototype();
        Music = LoadMusic(audioManager);
    }

    public virtual void Reset()
    {
    }

    public virtual bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile)
    {
        // Fires only on step 0 of even beats, so beats 0, 2 and 4 fire and beats 1 and 3 do not.
        return ((beatEvent.Beat % 2) == 0 && beatEvent.Step == 0);
    }

    public Level CreateLevel()
    {
        // Each call returns an independent copy, so play never alters the prototype.
        return _levelPrototype.Clone();
    }

    public virtual Color BgColor
    {
        get
        {
            var backgroundHsb = new HSBColor(ButtonColor);
            // Keeps the hue and saturation of ButtonColor and fixes brightness at 44 out of 255.
            backgroundHsb.b = (44f / 255f);
            return backgroundHsb.ToColor();
        }
    }

    public virtual TileColor[] TileColors
    {
        get { return DEFAULT_TILE_COLORS; }
    }

    public virtual string FloorStyle
    {
        get { return DEFAULT_FLOOR_STYLE; }
    }
    #endregion

    #region Abstract and Virtual Member Functions
    protected abstract IMusic LoadMusic(AudioManager audioManager);

    protected virtual string LoadLevelCode()
    {
        // The runtime class name picks the resource, so a subclass Level01 reads the text asset
        // Levels/Level01.
        var levelName = GetType().Name;
        string levelPath = LEVELS_PATH + levelName;
        var textReader = Resources.Load(levelPath, typeof(TextAsset)) as TextAsset;
        return textReader.text;
    }

    protected virtual Level LoadLevelPrototype()
    {
        string levelCode = LoadLevelCode();
        // Color indices in the level text are looked up in this definition's TileColors, so
        // overriding that property recolors the level.
        var level = LevelLoader.LoadLevel(levelCode, TileColors);

        // Level.GetCollisionSound forwards to the definition through this reference.
        level.LevelDefinition = this;

        return level;
    }
    #endregion
}
