/*
 * Contract for a level definition: identity and number, music, piece counts, colours and floor
 * style, plus hooks to build the Level, choose collision sounds, decide cannon firing, and load or
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public interface ILevelDefinition
{
    string Id { get; }
    string Name { get; }
    int Number { get; set; }
    IMusic Music { get; }
    /// <summary>
    /// The nullable return lets a definition give no sound for a collision.
    /// </summary>
    AudioClipPlus? GetCollisionSound(IParticle particle, ITile tile, Level level);
    bool FireCannon(BeatEvent beatEvent, Level level, CannonTile cannonTile);
    Level CreateLevel();
    IDictionary<PieceType, int> Pieces { get; }
    Color ButtonColor { get; }
    Color BgColor { get; }
    Color[] EffectColors { get; }
    TileColor[] TileColors { get; }
    string FloorStyle { get; }
    void Load(AudioManager audioManager);
    void Reset();
}
