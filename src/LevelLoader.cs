/*
 * Parses a level's text into a Level of tile layers. Each character of a line is one tile, and a
 * blank line closes the current layer. A '~' followed by a modifier letter and a value sets the
 * color, direction, gate type or switch type given to every later tile. A small state machine over
 * Mode handles that sequence, DeserializeValue turns characters into numbers, and CreateTile picks
 * the tile class.
 */
using System;
using System.Collections.Generic;

public static class LevelLoader
{
    private enum Mode
    {
        Default,
        TileModifierType,
        TileModifierValue,
    }

    private enum Modifier
    {
        Color,
        Direction,
        GateType,
        SwitchType
    }

    public static Level LoadLevel(string code, TileColor[] tileColors)
    {
        // Line endings are unified to a single '\n' so the parser handles one character.
        code = code.Trim().Replace("\r\n", "\n").Replace("\r", "\n");
        // An optional PULSE header and blank line are stripped; 7 is that prefix's length
        // including both newlines.
        if (code.StartsWith("PULSE\n\n"))
        {
            code = code.Substring(7);
        }
        // The two trailing newlines flush the last row and then the last layer, which the trimmed
        // text would leave open.
        code = code + "\n\n";

        // Modifier values are sticky and carry over between rows and layers until another '~'
        // sequence changes them.
        var currentColor = TileColor.Blue;
        var currentDirection = TileDirection.Up;
        var currentGateType = TileGateType.StartsClosed;
        var currentSwitchType = TileSwitchType.Regular;

        var level = new Level();
        var tileRows = new List<List<ITile>>();
        var tileRow = new List<ITile>();

        var mode = Mode.Default;
        var modifier = Modifier.Color;

        for (var i = 0; i < code.Length; i++)
        {
            var character = code[i];

            switch (mode)
            {
                case Mode.Default:
                    switch (character)
                    {
                        case '\n':
                            if (tileRow.Count == 0)
                            {
                                // Layer copies the rows into its own array, so the list can be
                                // cleared for the next layer.
                                level.Layers.Add(new Layer(tileRows));
                                tileRows.Clear();
                            }
                            else
                            {
                                tileRows.Add(tileRow);
                                // A fresh list is needed because tileRows keeps a reference to the
                                // finished one.
                                tileRow = new List<ITile>();
                            }
                            break;

                        case '~':
                            mode = Mode.TileModifierType;
                            break;

                        default:
                            var tileType = (TileType)DeserializeValue(character);
                            var tileData = new TileData
                            {
                                Color = currentColor,
                                Direction = currentDirection,
                                GateType = currentGateType,
                                SwitchType = currentSwitchType,
                                Type = tileType
                            };
                            tileRow.Add(CreateTile(tileData));
                            break;
                    }
                    break;
                case Mode.TileModifierType:
                    switch (character)
                    {
                        case 'C':
                            modifier = Modifier.Color;
                            break;
                        case 'D':
                            modifier = Modifier.Direction;
                            break;
                        case 'G':
                            modifier = Modifier.GateType;
                            break;
                        case 'S':
                            modifier = Modifier.SwitchType;
                            break;
                    }
                    // A letter other than C, D, G or S still enters value mode and leaves the
                    // previous modifier selected.
                    mode = Mode.TileModifierValue;
                    break;
                case Mode.TileModifierValue:
                    var value = DeserializeValue(character);

                    switch (modifier)
                    {
                        case Modifier.Color:
                            // The value indexes the caller's palette, so '~C2' selects the third
                            // entry of tileColors.
                            currentColor = tileColors[value];
                            break;
                        case Modifier.Direction:
                            currentDirection = (TileDirection)value;
                            break;
                        case Modifier.GateType:
                            currentGateType = (TileGateType)value;
                            break;
                        case Modifier.SwitchType:
                            currentSwitchType = (TileSwitchType)value;
                            break;
                    }

                    mode = Mode.Default;
                    break;
            }
        }

        return level;
    }

    #region Private Methods
    /// <summary>
    /// Reads one base-62 style digit: '0' to '9' give 0 to 9, 'A' to 'Z' give 10 to 35, 'a' to 'z'
    /// give 36 to 61; for example 'C' is 12 and 'b' is 37.
    /// </summary>
    private static int DeserializeValue(char character)
    {
        if (character >= 'a')
        {
            return (character - 'a') + 36;
        }
        else if (character >= 'A')
        {
            return (character - 'A') + 10;
        }
        else
        {
            return (character - '0');
        }
    }

    private static ITile CreateTile(TileData tileData)
    {
        ITile tile = null;

        // Arrow tiles share BlockedFloorTile and the four wall shapes share WallTile; any other
        // type yields null, which Layer.Clone keeps as an empty cell.
        switch (tileData.Type)
        {
            case TileType.Floor:
                tile = new FloorTile(tileData);
                break;
            case TileType.BlockedFloor:
            case TileType.Arrow:
                tile = new BlockedFloorTile(tileData);
                break;
            case TileType.Corner:
            case TileType.Edge:
            case TileType.InsideCorner:
            case TileType.TeeWall:
                tile = new WallTile(tileData);
                break;
            case TileType.Cannon:
                tile = new CannonTile(tileData);
                break;
            case TileType.Exit:
                tile = new ExitTile(tileData);
                break;
            case TileType.BreakableBlock:
                tile = new BreakableTile(tileData);
                break;
            case TileType.Switch:
                tile = new SwitchTile(tileData);
                break;
            case TileType.SwitchGate:
                tile = new SwitchGateTile(tileData);
                break;
            case TileType.Laser:
                tile = new LaserTile(tileData);
                break;
        }

        return tile;
    }
    #endregion
}
