/*
 * Tile contract: data and priority, setup, simulation start and end, particle collision handling,
 * displayer type and effect layers, attaching or detaching a displayer, and cloning.
 */
using System.Xml.Serialization;
using UnityEngine;

public interface ITile
{
    TileData TileData { get; }
    int Priority { get; }
    ITileDisplayer Displayer { get; }
    void Initialize();
    /// <summary>
    /// playSounds lets the caller handle a collision with or without audio.
    /// </summary>
    void HandleParticleCollision(IParticle particle, bool playSounds);
    void StartSimulation();
    void EndSimulation();
    bool IsClear { get; }
    DisplayerType DisplayerType { get; }
    DisplayerType[] EffectLayers { get; }
    void AttachDisplayer(ITileDisplayer displayer);
    void DetachDisplayer();
    ITile Clone();
}
