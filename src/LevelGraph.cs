/*
 * Builds the map of levels as a directed graph whose nodes carry a level definition, a track value
 * and a display number. LevelGraphPath makes a chain of nodes on one track and splices other
 * chains onto it. Each splice renumbers both chains so numbers run through a branch before
 * resuming on the main chain. The factories assemble the default, bonus and simple graphs, and
 * GetNodesByTier walks the result breadth-first from the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class LevelGraph
{
    #region Constructors
    private LevelGraph() { }
    #endregion

    #region Static Methods
    #region Demo Levels
    private static readonly string[] DEMO_LEVELS = new[]
    {
        "c01", "c02", "c03", "c04", "n101", "n105", "n102", "n103", "c11",
        "n302", "c12", "c13"
    };
    #endregion 

    /// <summary>
    /// Membership is decided by the definition's Id alone.
    /// </summary>
    public static bool IsLevelInDemo(ILevelDefinition level)
    {
        return Array.IndexOf(DEMO_LEVELS, level.Id) >= 0;
    }
    #endregion

    #region Properties
    public LevelGraphNode RootNode { get; set; }
    public bool IsEmpty
    {
        get { return (RootNode == null); }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Yields the root as the first tier, then the distinct successors of each tier, stopping at
    /// the first empty tier. Distinct removes repeats only within one tier, and each tier is a
    /// deferred query built on the one before.
    /// </summary>
    public IEnumerable<IEnumerable<LevelGraphNode>> GetNodesByTier()
    {
        if (RootNode == null)
        {
            yield break;
        }

        IEnumerable<LevelGraphNode> previousTier = new LevelGraphNode[] {RootNode};

        do
        {
            yield return previousTier;
            previousTier = previousTier.SelectMany(n => n.NextNodes).Distinct();
        } while (previousTier.Any());
    }

    public static LevelGraph CreateDefaultGraph()
    {
        var levelGraph = new LevelGraph();

        var tier0 = new LevelGraphPath(0,
            new Level01(),
            new Level02(),
            new Level03(),
            new Level04(),
            new NLevel101(),
            new NLevel102(),
            new NLevel103(),
            new Level11(),
            new NLevel302(),
            new Level12(),
            new Level13(),
            new Level14(),
            new NLevel301(),
            new Level06(),
            new Level07(),
            new Level08(),
            new NLevel205(),
            new NLevel204()
        );

        tier0.NumberLevels(1);

        // Worked numbering: with tier0 numbered 1 to 18, index 3 holds 4, so this branch gets 5
        // and indices 4 to 17 shift to 6 to 19; the next attach then finds index 4 at 6.
        tier0.AttachOpen(new LevelGraphPath(-1, new NLevel104()), 3);

        tier0.AttachOpen(new LevelGraphPath(1, new NLevel105()), 4);

        tier0.AttachOpen(new LevelGraphPath(-1, new NLevel403()), 5);

        tier0.AttachOpen(new LevelGraphPath(1, new Level05(), new NLevel501()), 6);

        tier0.AttachOpen(new LevelGraphPath(-1, new NLevel306()), 10);

        tier0.AttachOpen(new LevelGraphPath(1, new Level15(), new Level16()), 11);

        tier0.AttachOpen(new LevelGraphPath(-1, new NLevel305()), 12);

        tier0.AttachOpen(new LevelGraphPath(1, new NLevel402()), 15);

        var tier1Right = new LevelGraphPath(1, 
            new Level09(),
            new NLevel202()
        );

        var tier1Left = new LevelGraphPath(-1, 
            new NLevel203(),
            new NLevel201()
        );

        tier0.AttachOpen(tier1Right, 16);
        tier0.AttachOpen(tier1Left, 16);

        // The second attach at 16 gave the left branch the same numbers as the right one, so it is
        // moved after tier0's last node, giving right branch, last tier0 node, then left branch.
        tier1Left.NumberLevels(tier0.Last.Number + 1);

        var tier2 = new LevelGraphPath(0,
            new Level10(),
            new NLevel404(),
            new NLevel405(),
            new NLevel410(),
            new NLevel409(),
            new NLevel406(),
            new NLevel412(),
            new NLevel411(),
            new NLevel407(),
            new Level99()
        );

        // Both tier-1 branches join at tier2's first node.
        tier1Left.Last.NextNodes.Add(tier2.First);
        tier1Right.AttachOpen(tier2, 1);

        // Replaces the numbers AttachOpen just gave tier2, so tier2 follows the left branch.
        tier2.NumberLevels(tier1Left.Last.Number + 1);

        var tier3 = new LevelGraphPath(-1,
            new NLevel303(),
            new NLevel502()
        );

        var tier4 = new LevelGraphPath(1,
            new NLevel304()
        );

        tier2.AttachOpen(tier3, 0);
        tier2.AttachOpen(tier4, 0);

        // Same pattern as tier 1: tier4 moves after tier3, then tier2 from index 1 resumes after
        // tier4.
        tier4.NumberLevels(tier3.Last.Number + 1);
        tier2.NumberLevels(1, tier4.Last.Number + 1);

        tier2.AttachOpen(new LevelGraphPath(1, new NLevel413()), 2);
        tier2.AttachOpen(new LevelGraphPath(-1, new NLevel401(), new NLevel414()), 4);
        tier2.AttachOpen(new LevelGraphPath(1, new NLevel503(), new NLevel408()), 6);
        tier2.AttachOpen(new LevelGraphPath(-1, new NLevel504()), 7);

        levelGraph.RootNode = tier0.First;

        return levelGraph;
    }

    public static LevelGraph CreateBonusGraph()
    {
        var levelGraph = new LevelGraph();

        var tier0 = new LevelGraphPath(0,
            new BLevel12(),
            new BLevel13(),
            new BLevel02(),
            new BLevel07(),
            new BLevel03(),
            new BLevel10(),
            new BLevel09(),
            new BLevel04(),
            new BLevel01(),
            new BLevel11(),
            new BLevel05(),
            new BLevel08()
        );
        tier0.NumberLevels(1);

        levelGraph.RootNode = tier0.First;

        return levelGraph;
    }

    public static LevelGraph CreateSimpleGraph(ILevelDefinition[] levelDefinitions)
    {
        var levelGraph = new LevelGraph();

        var tier0 = new LevelGraphPath(0, levelDefinitions);
        tier0.NumberLevels(1);

        // First would index an empty array, so empty input leaves RootNode null and IsEmpty true.
        if (tier0.Length > 0)
        {
            levelGraph.RootNode = tier0.First;
        }

        return levelGraph;
    }
    #endregion
}

public class LevelGraphNode
{
    #region Constructors
    public LevelGraphNode(ILevelDefinition levelDefinition, int track)
    {
        LevelDefinition = levelDefinition;
        Track = track;
        NextNodes = new List<LevelGraphNode>();
    }
    #endregion

    #region Properties
    public ILevelDefinition LevelDefinition { get; private set; }
    public int Number { get; set; }
    public int Track { get; private set; }
    public IList<LevelGraphNode> NextNodes { get; private set; }
    #endregion
}

public class LevelGraphPath
{
    #region Fields
    private LevelGraphNode[] _nodes;
    #endregion

    #region Constructors
    /// <summary>
    /// All nodes share one track and each links only to the next; the last node has no successor
    /// until a splice adds one.
    /// </summary>
    public LevelGraphPath(int track, params ILevelDefinition[] levels)
    {
        _nodes = new LevelGraphNode[levels.Length];

        for (int i = 0; i < levels.Length; i++)
        {
            _nodes[i] = new LevelGraphNode(levels[i], track);
            if (i > 0)
            {
                _nodes[i - 1].NextNodes.Add(_nodes[i]);
            }
        }
    }
    #endregion

    #region Properties
    public LevelGraphNode First { get { return _nodes[0]; } }
    public LevelGraphNode Last { get { return _nodes[_nodes.Length - 1]; } }
    public int Length { get { return _nodes.Length; } }
    #endregion

    #region Methods
    /// <summary>
    /// Links the branch from node at and numbers it from that node's number plus one. This path's
    /// nodes after at are shifted past the branch's last number. The branch's end gets no link
    /// back.
    /// </summary>
    public void AttachOpen(LevelGraphPath path, int at)
    {
        path.NumberLevels(_nodes[at].Number + 1);
        NumberLevels(at + 1, path.Last.Number + 1);

        Attach(path, at, false);
    }

    /// <summary>
    /// Numbers the branch after node at + path.Length and the nodes beyond it past the branch's
    /// end, then links the branch's last node to node at + path.Length + 1.
    /// </summary>
    public void AttachClosed(LevelGraphPath path, int at)
    {
        path.NumberLevels(_nodes[at + path.Length].Number + 1);
        NumberLevels(at + path.Length + 1, path.Last.Number + 1);

        Attach(path, at, true);
    }

    public void Attach(LevelGraphPath path, int at, bool closeLoop)
    {
        _nodes[at].NextNodes.Add(path.First);

        if (closeLoop)
        {
            path.Last.NextNodes.Add(_nodes[at + path.Length + 1]);
        }
    }

    public void NumberLevels(int start)
    {
        NumberLevels(0, start);
    }

    public void NumberLevels(int fromIndex, int start)
    {
        NumberLevels(fromIndex, _nodes.Length - 1, start);
    }

    /// <summary>
    /// Inclusive range that also copies each number onto the level definition; when toIndex is
    /// below fromIndex nothing changes.
    /// </summary>
    public void NumberLevels(int fromIndex, int toIndex, int start)
    {
        for (int i = fromIndex; i <= toIndex; i++)
        {
            _nodes[i].Number = start + (i - fromIndex);
            _nodes[i].LevelDefinition.Number = _nodes[i].Number;
        }
    }
    #endregion
}
