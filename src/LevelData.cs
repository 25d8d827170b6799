/*
 * Plain data holders for a level: layers, each a jagged grid of tile descriptions, and for each
 * tile its type, color, direction, gate type and switch type. LevelLoader fills a TileData for
 * every tile it reads.
 */
using System;
using System.Collections.Generic;

public class LevelData
{
    #region Constructors
    public LevelData() { }
    #endregion

    #region Properties
    public IList<LayerData> Layers { get; set; }
    #endregion
}

public class LayerData
{
    #region Constructors
    public LayerData() { }
    #endregion

    #region Properties
    public TileData[][] Tiles { get; set; }
    #endregion
}

public class TileData
{
    #region Constructors
    public TileData() { }
    #endregion

    #region Properties
    public TileType Type { get; set; }
    public TileColor Color { get; set; }
    public TileDirection Direction { get; set; }
    public TileGateType GateType { get; set; }
    public TileSwitchType SwitchType { get; set; }
    #endregion
}
