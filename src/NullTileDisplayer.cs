/*
 * An ITileDisplayer that does no work: each property logs a warning and returns a fixed value
 * (null, -1 or DisplayerType.Transparent), and each method only logs a warning naming the call. It
 * can be held where a tile has no real displayer without null checks, while any use of it shows up
 * in the log.
 */
using UnityEngine;

public class NullTileDisplayer: ITileDisplayer
{
    #region Properties

    public LevelPlayer LevelPlayer
    {
        get
        {
            Debug.LogWarning("getting level player from null tile displayer");

            return null;
        }
    }

    public int Row
    {
        get
        {
            Debug.LogWarning("getting row from null tile displayer");

            return -1;
        }
    }

    public int Column
    {
        get
        {
            Debug.LogWarning("getting column from null tile displayer");

            return -1;
        }
    }

    public int LayerIndex
    {
        get
        {
            Debug.LogWarning("getting layer index from null tile displayer");

            return -1;
        }
    }

    public DisplayerType DisplayerType
    {
        get
        {
            Debug.LogWarning("getting displayer type from null tile displayer");

            // Reports the Transparent type, the same type OrthelloManager uses for its
            // non-coloured pools.
            return DisplayerType.Transparent;
        }
    }

    public ITile Tile
    {
        get
        {
            Debug.LogWarning("getting tile from null tile displayer");

            return null;
        }
    }

    #endregion

    #region Methods

    public void ShowBackground(string animationName)
    {
        Debug.LogWarning("playing animation on null tile displayer: " + animationName);
    }

    public void PlayEffectAnimation(string animationName)
    {
        Debug.LogWarning("playing effect animation on null tile displayer: " + animationName);
    }

    public void PlayEffectAnimation(params string[] animationNames)
    {
        Debug.LogWarning("playing effect animations on null tile displayer: " + animationNames);
    }

    /// <summary>
    /// The layer argument is ignored in both layered overloads; they log the same way as the
    /// unlayered ones.
    /// </summary>
    public void PlayEffectAnimation(int layer, string animationName)
    {
        Debug.LogWarning("playing effect animation on null tile displayer: " + animationName);
    }

    public void PlayEffectAnimation(int layer, params string[] animationNames)
    {
        Debug.LogWarning("playing effect animations on null tile displayer: " + animationNames);
    }

    public void PlayCollisionSound(IParticle particle)
    {
        Debug.LogWarning("playing collision sound on null tile displayer");
    }

    public void AddTileToSimulation(ITile tile)
    {
        Debug.LogWarning("adding tile to simulation on null tile displayer");
    }

    /// <summary>
    /// Only logs; nothing is handed back to any pool.
    /// </summary>
    public void Recycle()
    {
        Debug.LogWarning("recycling tile with null tile displayer");
    }
    #endregion
}
