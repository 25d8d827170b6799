/// <summary>
/// Base for tiles. It keeps the TileData and supplies defaults: empty hooks, priority 10000, not
/// clear, a transparent displayer type and no effect layers. Displayer starts as a shared null
/// displayer and goes back to it on detach, so it is never null.
/// </summary>
public abstract class TileBase : ITile {

	private const int DEFAULT_PRIORITY = 10000;
	private static readonly ITileDisplayer NULL_TILE_DISPLAYER = new NullTileDisplayer();
	private static readonly DisplayerType[] DEFAULT_EFFECT_LAYERS = new DisplayerType[0];

	public TileData TileData { get; private set; }

	public TileBase(TileData tileData) {
		TileData = tileData;
		Displayer = NULL_TILE_DISPLAYER;
	}

	public abstract ITile Clone();

	public virtual int Priority { get { return DEFAULT_PRIORITY; } }

	public virtual void Initialize() { }

	public virtual void HandleParticleCollision(IParticle particle, bool playSounds) { }

	public virtual void StartSimulation() { }

	public virtual void EndSimulation() { }

	public virtual bool IsClear { get { return false; } }

	public virtual DisplayerType DisplayerType { get { return DisplayerType.Transparent; } }

	public virtual DisplayerType[] EffectLayers { get { return DEFAULT_EFFECT_LAYERS; } }

	public ITileDisplayer Displayer { get; private set; }

	public void AttachDisplayer(ITileDisplayer displayer) {
		Displayer = displayer;
	}

	public void DetachDisplayer() {
		Displayer = NULL_TILE_DISPLAYER;
	}
}
