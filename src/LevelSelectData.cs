/*
 * Defines four shared level-select configurations, each a static instance of a nested subclass,
 * pairing display settings with a level graph flattened into tiers and into a number-ordered node
 * list. Main and Bonus build their graph in the base constructor through ReloadLevelGraph. Local
 * and Workshop start without one, so their graph properties stay null until ReloadLevelGraph is
 * called. LastPlayedLevel is either stored in GameState and saved on change, or held only in
 * memory.
 */
using System.Collections.Generic;
using System.Linq;

public abstract class LevelSelectData
{
	public static readonly LevelSelectData MainLevelSelect = new MainLevelSelectData();
	public static readonly LevelSelectData BonusLevelSelect = new BonusLevelSelectData();
	public static readonly LevelSelectData LocalLevelSelect = new LocalLevelSelectData();
	public static readonly LevelSelectData WorkshopLevelSelect = new WorkshopLevelSelectData();

	public void ReloadLevelGraph( LevelGraph levelGraph )
	{
		LevelGraph = levelGraph;

		// Each tier is copied into an array so that later readers enumerate fixed snapshots and do
		// not rerun the lazy tier queries on every pass.
		IEnumerable<LevelGraphNode>[] levelGraphNodesByTier = LevelGraph.GetNodesByTier().ToArray();
		for ( int i = 0; i < levelGraphNodesByTier.Length; i++ )
		{
			levelGraphNodesByTier[ i ] = levelGraphNodesByTier[ i ].ToArray();
		}
		LevelGraphNodesByTier = levelGraphNodesByTier;

		// Distinct keeps a node that appears in several tiers only once, and sorting by Number
		// gives a flat list in level order whatever the tier layout is.
		LevelGraphNodesList = LevelGraphNodesByTier.SelectMany( n => n )
			.Distinct()
			.OrderBy( n => n.Number )
			.ToArray();

		// An empty graph has no last node to read, so the id is cleared and the count is set to
		// zero instead.
		if ( LevelGraph.IsEmpty )
		{
			LastLevelId = null;
			LevelCount = 0;
		}
		else
		{
			// This takes the final node of the final tier, so that tier must not be empty.
			// LevelCount is this node's Number, not the length of LevelGraphNodesList.
			ILevelDefinition lastNodeLevelDefinition = LevelGraphNodesByTier.Last().Last().LevelDefinition;
			LastLevelId = lastNodeLevelDefinition.Id;
			LevelCount = lastNodeLevelDefinition.Number;
		}
	}

	public LevelGraph LevelGraph { get; protected set; }
	public IEnumerable<IEnumerable<LevelGraphNode>> LevelGraphNodesByTier { get; protected set; }
	public IEnumerable<LevelGraphNode> LevelGraphNodesList { get; protected set; }
	public string LastLevelId { get; protected set; }
	public int LevelCount { get; protected set; }

	public string NoLevelsMessage { get; protected set; }
	public bool GoToGameComplete { get; protected set; }
	public string LevelSelectName { get; protected set; }
	public LevelSelectEffect Effect { get; protected set; }

	public bool TraditionalLevelProgression { get; protected set; }

	public abstract string LastPlayedLevel { get; set; }

	public GameMode GameMode { get; set; }

	protected class MainLevelSelectData : LevelSelectData
	{
		public MainLevelSelectData() : base( global::LevelGraph.CreateDefaultGraph() )
		{
			LevelSelectName = "Level Select";
			GoToGameComplete = true;
			Effect = LevelSelectEffect.MainColorEffect;
			TraditionalLevelProgression = true;
			GameMode = global::GameMode.Main;
		}

		public override string LastPlayedLevel
		{
			get
			{
				return GameState.Instance.LastPlayedLevel;
			}
			set
			{
				var gameState = GameState.Instance;
				// Saving only when the value differs avoids writing GameState again when the same
				// level is set twice.
				if ( value != gameState.LastPlayedLevel )
				{
					gameState.LastPlayedLevel = value;
					gameState.Save();
				}
			}
		}
	}

	protected class BonusLevelSelectData : LevelSelectData
	{
		public BonusLevelSelectData() : base( global::LevelGraph.CreateBonusGraph() )
		{
			LevelSelectName = "Bonus Levels";
			GoToGameComplete = false;
			Effect = LevelSelectEffect.BonusColorEffect;
			TraditionalLevelProgression = false;
			GameMode = global::GameMode.Bonus;
		}

		public override string LastPlayedLevel
		{
			get
			{
				return GameState.Instance.LastPlayedBonusLevel;
			}
			set
			{
				var gameState = GameState.Instance;
				if ( value != gameState.LastPlayedBonusLevel )
				{
					gameState.LastPlayedBonusLevel = value;
					gameState.Save();
				}
			}
		}
	}

	protected class LocalLevelSelectData : LevelSelectData
	{
		public LocalLevelSelectData()
		{
			LevelSelectName = "My Levels";
			NoLevelsMessage = "no levels\nclick on help to get started making your own levels";
			GoToGameComplete = false;
			Effect = LevelSelectEffect.BonusColorEffect;
			TraditionalLevelProgression = false;
			GameMode = global::GameMode.SteamLocal;
		}

		/// <summary>
		/// This value is not written to GameState, so it is lost when the instance goes away.
		/// </summary>
		public override string LastPlayedLevel { get; set; }
	}

	protected class WorkshopLevelSelectData : LevelSelectData
	{
		public WorkshopLevelSelectData()
		{
			LevelSelectName = "Workshop";
			NoLevelsMessage = "no levels\nsubscribe to levels from the steam workshop";
			GoToGameComplete = false;
			Effect = LevelSelectEffect.BonusColorEffect;
			TraditionalLevelProgression = false;
			GameMode = global::GameMode.SteamWorkshop;
		}

		public override string LastPlayedLevel { get; set; }
	}

	/// <summary>
	/// Used by the Local and Workshop subclasses, which have no graph to load at construction.
	/// </summary>
	protected LevelSelectData() { }
	protected LevelSelectData( LevelGraph levelGraph )
	{
		ReloadLevelGraph( levelGraph );
	}
}
