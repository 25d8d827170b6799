/*
 * Sets up the Orthello sprite system and keeps object pools for tile displayers, effect displayers
 * and particles. Awake sets the static instance; the Start coroutine waits for OT, tunes tile
 * animations, builds a hidden tile selector sprite, fills the pools, disables Orthello and this
 * component, then sets Ready. Pools are null until InitializePools runs, so Get and Release calls
 * must wait for Ready. Displayers are pooled separately by DisplayerType; an empty pool makes Get
 * create a new object, and Release pushes an object onto the pool of its own type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrthelloManager: MonoBehaviour
{
    /// <summary>
    /// Counts created up front by InitializePools; the Get methods still make new objects once a
    /// pool is empty.
    /// </summary>
    public const int PARTICLE_POOL_SIZE = 30;

    private const int TILE_DISPLAYER_POOL_SIZE = 800;
    private const int COLOURED_TILE_DISPLAYER_POOL_SIZE = 200;
    private const int EFFECT_DISPLAYER_POOL_SIZE = 100;
    private const int COLOURED_EFFECT_DISPLAYER_POOL_SIZE = 100;

    /// <summary>
    /// Set in Awake without a duplicate check, so the most recently woken manager is the one
    /// returned.
    /// </summary>
    private static OrthelloManager _instance;

    public OT Orthello;
    public Camera OrthelloCamera;

    public OTContainer DefaultContainer;

    /// <summary>
    /// Starts true so the DisableOrthello call at the end of Start really deactivates things;
    /// Enable and Disable only act when the flag differs from the request.
    /// </summary>
    bool _orthelloEnabled;

    BetterStack<TileDisplayer> _tileDisplayerPool;
    BetterStack<TileDisplayer> _colouredTileDisplayerPool;
    BetterStack<EffectDisplayer> _effectDisplayerPool;
    BetterStack<EffectDisplayer> _colouredEffectDisplayerPool;
    BetterStack<Particle> _particlePool;

    #region Properties

    public static OrthelloManager Instance
    {
        get { return _instance; }
    }

    public bool Ready
    {
        get;
        private set;
    }

    public AnimationContainer<TileType> TileAnimations
    {
        get;
        private set;
    }

    public GameObject TileContainer
    {
        get;
        private set;
    }

    public GameObject EffectContainer
    {
        get;
        private set;
    }

    public GameObject ParticleContainer
    {
        get;
        private set;
    }

    public OTSprite TileSelectorSprite
    {
        get;
        private set;
    }

    #endregion

    #region Methods

    void Awake()
    {
        _instance = this;
        
        _orthelloEnabled = true;
    }

    IEnumerator Start()
    {
        // Polls once per frame until OT is valid and its containers are ready.
        while (!OT.isValid || !OT.ContainersReady())
        {
            yield return null;
        }

        OT.RuntimeCreationMode();

        yield return null;

        TileAnimations = new AnimationContainer<TileType>(DefaultContainer, "Tiles");

        TileAnimations[TileType.Blank]["default"].Frameset.singleDuration = 0.0001f;

        TileAnimations[TileType.Laser]["default"].Frameset.singleDuration = 2;
        TileAnimations[TileType.Laser]["default"].IsLooping = true;

        TileAnimations[TileType.Floor]["flash"].Frameset.singleDuration = 0.5f;
        // The flashback and close animations are clones of flash and open set to play backward, so
        // each pair shares frames and duration.
        TileAnimations[TileType.Floor]["flashback"] = TileAnimations[TileType.Floor]["flash"].Clone();
        TileAnimations[TileType.Floor]["flashback"].IsBackward = true;

        TileAnimations[TileType.Portal]["default"].Frameset.singleDuration = 3;
        TileAnimations[TileType.Portal]["default"].IsLooping = true;
        
        TileAnimations[TileType.Portal]["hit"].Frameset.singleDuration = 1;
        
        TileAnimations[TileType.SwitchGate]["open"].Frameset.singleDuration = .15f;
        TileAnimations[TileType.SwitchGate]["close"] = TileAnimations[TileType.SwitchGate]["open"].Clone();
        TileAnimations[TileType.SwitchGate]["close"].IsBackward = true;

        //create tile selector sprite
        var selectorFrameIndex = DefaultContainer.GetFrameIndex("Misc/Selector");
        var selectorFrame = DefaultContainer.GetFrame(selectorFrameIndex);

        // The selector sprite uses the Misc/Selector frame at its own size and is drawn at depth
        // -9.
        TileSelectorSprite = OT.CreateObject(OTObjectType.Sprite).GetComponent<OTSprite>();
        TileSelectorSprite.name = "TileSelector";
        TileSelectorSprite.spriteContainer = DefaultContainer;
        TileSelectorSprite.frameIndex = selectorFrameIndex;
        TileSelectorSprite.size = selectorFrame.size;
        TileSelectorSprite.depth = -9;

        DontDestroyOnLoad(TileSelectorSprite.gameObject); //because it doesn't play nicely with the pooled tile displayers

        yield return null;

        TileSelectorSprite.visible = false;
        //necessary otherwise later versions of OT try to use sprite before it is initialized (i.e. using sprite container before initializing it in OT_Sprite.changeFrame)
        TileSelectorSprite.gameObject.active = false;

        // The pools are filled while Orthello is still active and are only disabled afterwards.
        yield return StartCoroutine(InitializePools());
        yield return StartCoroutine(DisableOrthello());

        yield return null;

        // Ready is set last, so anything polling it sees finished animations and full pools.
        enabled = false;
        Ready = true;
    }

    public IEnumerator EnableOrthello()
    {
        if (!_orthelloEnabled)
        {
            Orthello.gameObject.SetActiveRecursively(true);
            OrthelloCamera.gameObject.active = true;
            _orthelloEnabled = true;

            // Yields one frame after activating, so a caller waiting on this coroutine resumes
            // after the objects are live.
            yield return null;
        }
    }

    public IEnumerator DisableOrthello()
    {
        if (_orthelloEnabled)
        {
            Orthello.gameObject.SetActiveRecursively(false);
            OrthelloCamera.gameObject.active = false;
            _orthelloEnabled = false;

            yield break;
        }
    }

    public TileDisplayer GetTileDisplayer(DisplayerType displayerType)
    {
        // Coloured requests use the coloured pool; every other type uses the Transparent pool and
        // creates a Transparent displayer when it is empty.
        if (displayerType == DisplayerType.Coloured)
        {
            if (!_colouredTileDisplayerPool.Empty)
            {
                return _colouredTileDisplayerPool.Pop();
            }

            return new TileDisplayer(DisplayerType.Coloured);
        }
        else
        {
            if (!_tileDisplayerPool.Empty)
            {
                return _tileDisplayerPool.Pop();
            }

            return new TileDisplayer(DisplayerType.Transparent);
        }
    }

    public void ReleaseTileDisplayer(TileDisplayer tileDisplayer)
    {
        // Routed by the displayer's own type, so a coloured displayer always returns to the
        // coloured pool.
        if (tileDisplayer.DisplayerType == DisplayerType.Coloured)
        {
            _colouredTileDisplayerPool.Push(tileDisplayer);
        }
        else
        {
            _tileDisplayerPool.Push(tileDisplayer);
        }
    }

    public EffectDisplayer GetEffectDisplayer(DisplayerType displayerType)
    {
        if (displayerType == DisplayerType.Coloured)
        {
            if (!_colouredEffectDisplayerPool.Empty)
            {
                return _colouredEffectDisplayerPool.Pop();
            }

            return new EffectDisplayer(DisplayerType.Coloured);
        }
        else
        {
            if (!_effectDisplayerPool.Empty)
            {
                return _effectDisplayerPool.Pop();
            }

            return new EffectDisplayer(DisplayerType.Transparent);
        }
    }

    public void ReleaseEffectDisplayer(EffectDisplayer effectDisplayer)
    {
        if (effectDisplayer.DisplayerType == DisplayerType.Coloured)
        {
            _colouredEffectDisplayerPool.Push(effectDisplayer);
        }
        else
        {
            _effectDisplayerPool.Push(effectDisplayer);
        }
    }

    public Particle GetParticle()
    {
        if (!_particlePool.Empty)
        {
            return _particlePool.Pop();
        }

        // An empty pool falls back to Particle.Create.
        return Particle.Create();
    }

    public void ReleaseParticle(Particle particle)
    {
        _particlePool.Push(particle);
    }

    IEnumerator InitializePools()
    {
        _tileDisplayerPool = new BetterStack<TileDisplayer>(TILE_DISPLAYER_POOL_SIZE);
        _colouredTileDisplayerPool = new BetterStack<TileDisplayer>(COLOURED_TILE_DISPLAYER_POOL_SIZE);
        _effectDisplayerPool = new BetterStack<EffectDisplayer>(EFFECT_DISPLAYER_POOL_SIZE);
        _colouredEffectDisplayerPool = new BetterStack<EffectDisplayer>(COLOURED_EFFECT_DISPLAYER_POOL_SIZE);
        _particlePool = new BetterStack<Particle>(PARTICLE_POOL_SIZE);

        // The containers survive scene loads, like the pooled objects placed in them.
        TileContainer = new GameObject("Tiles");
        EffectContainer = new GameObject("Effects");
        ParticleContainer = new GameObject("Particles");

        DontDestroyOnLoad(TileContainer);
        DontDestroyOnLoad(EffectContainer);
        DontDestroyOnLoad(ParticleContainer);

        // Each batch gets its own frame: 800 tile displayers, then 200 coloured, 100 effect, 100
        // coloured effect and finally 30 particles.
        yield return null;

        for (int i = 0; i < TILE_DISPLAYER_POOL_SIZE; ++i)
        {
            var tileDisplayer = new TileDisplayer(DisplayerType.Transparent);
            _tileDisplayerPool.Push(tileDisplayer);
        }

        yield return null;

        for (int i = 0; i < COLOURED_TILE_DISPLAYER_POOL_SIZE; ++i)
        {
            var tileDisplayer = new TileDisplayer(DisplayerType.Coloured);
            _colouredTileDisplayerPool.Push(tileDisplayer);
        }

        yield return null;

        for (int i = 0; i < EFFECT_DISPLAYER_POOL_SIZE; ++i)
        {
            var effectDisplayer = new EffectDisplayer(DisplayerType.Transparent);
            _effectDisplayerPool.Push(effectDisplayer);
        }

        yield return null;

        for (int i = 0; i < COLOURED_EFFECT_DISPLAYER_POOL_SIZE; ++i)
        {
            var effectDisplayer = new EffectDisplayer(DisplayerType.Coloured);
            _colouredEffectDisplayerPool.Push(effectDisplayer);
        }

        yield return null;

        for (int i = 0; i < PARTICLE_POOL_SIZE; ++i)
        {
            var particle = Particle.Create();
            _particlePool.Push(particle);
        }
    }

    #endregion
}
