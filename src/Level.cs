/*
 * Holds a playable level as a stack of tile layers, each a grid indexed [x, y], and deep-copies it
 * so each play starts from untouched tiles. Layer is built from the row lists produced while
 * parsing, and Level takes its size from its first layer.
 */
using System;
using System.Collections.Generic;

public class Level
{
    #region Fields
    private int _width;
    private int _height;
    #endregion

    #region Constructors
    public Level()
    {
        Layers = new List<Layer>();
        _width = -1;
        _height = -1;
    }
    #endregion

    #region Properties
    public ILevelDefinition LevelDefinition { get; set; }
    public IList<Layer> Layers { get; private set; }
    public int Width
    {
        get
        {
            // -1 marks a size not yet read; the first read needs at least one layer and uses layer
            // 0 only.
            if (_width == -1)
            {
                var tiles = Layers[0].Tiles;
                _width = tiles.GetLength(0);
            }
            return _width;
        }
    }
    public int Height
    {
        get
        {
            if (_height == -1)
            {
                var tiles = Layers[0].Tiles;
                _height = tiles.GetLength(1);
            }
            return _height;
        }
    }
    #endregion

    #region Methods
    public AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile)
    {
        return LevelDefinition.GetCollisionSound(particle, tile, this);
    }
    #endregion

    /// <summary>
    /// Layers and tiles are copied but the definition is shared; the copy recomputes its size
    /// lazily.
    /// </summary>
    public Level Clone()
    {
        var clone = new Level();
        clone.LevelDefinition = LevelDefinition;
        for (int i = 0; i < Layers.Count; i++)
        {
            clone.Layers.Add(Layers[i].Clone());
        }
        return clone;
    }
}

public class Layer
{
    #region Constructors
    /// <summary>
    /// Rows arrive as tiles[row][column] and are transposed into Tiles[x, y], with width taken from
    /// the first row. For 2 rows of 3 tiles, Width is 3, Height is 2 and Tiles[2, 1] is
    /// tiles[1][2].
    /// </summary>
    public Layer(List<List<ITile>> tiles)
        : this(tiles[0].Count, tiles.Count)
    {
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                Tiles[i, j] = tiles[j][i];
            }
        }
    }

    public Layer(int width, int height)
    {
        Width = width;
        Height = height;
        Tiles = new ITile[Width, Height];
    }
    #endregion

    #region Properties
    public int Width { get; private set; }
    public int Height { get; private set; }
    public ITile[,] Tiles { get; private set; }
    #endregion

    public Layer Clone()
    {
        var clone = new Layer(Width, Height);
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                var tile = Tiles[i, j];
                // Empty cells stay null in the copy.
                if (tile != null)
                {
                    clone.Tiles[i, j] = tile.Clone();
                }
            }
        }
        return clone;
    }
}
