/// <summary>
/// Visual side of a tile at a row, column and layer index: shows backgrounds, plays one or more
/// effect animations with or without a layer index, plays collision sounds, adds tiles to the
/// simulation, and recycles itself.
/// </summary>
public interface ITileDisplayer
{
    LevelPlayer LevelPlayer { get; }
    int Row { get; }
    int Column { get; }
    int LayerIndex { get; }
    DisplayerType DisplayerType { get; }
    ITile Tile { get; }

    void ShowBackground(string animationName);
    void PlayEffectAnimation(string animationName);
    void PlayEffectAnimation(params string[] animationNames);
    void PlayEffectAnimation(int layer, string animationName);
    void PlayEffectAnimation(int layer, params string[] animationNames);
    void PlayCollisionSound(IParticle particle);
    void AddTileToSimulation(ITile tile);
    void Recycle();
}
