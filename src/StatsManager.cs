/*
 * LevelCompleted and UnlockAchievement have empty bodies. The private helpers test whether every
 * main level-select node whose definition is of a given type has its Id in GameState's completed
 * set; an empty selection counts as all completed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StatsManager {
	
	private const int Version = 1;
	
	public static void LevelCompleted(GameDefinition gameDefinition) {
		
	}
	
	private static bool AreAllMainLevelsCompleted<TLevel>() where TLevel : ILevelDefinition {			
		var levelNodes = LevelSelectData.MainLevelSelect.LevelGraphNodesList.Where(n => n.LevelDefinition is TLevel);
		return AreAllLevelsCompleted(levelNodes);
	}
	
	private static bool AreAllLevelsCompleted(IEnumerable<LevelGraphNode> filteredLevels) {		
		var gameState = GameState.Instance;
		return filteredLevels.All(n => gameState.LevelsCompleted.Contains(n.LevelDefinition.Id));
	}

	public static void UnlockAchievement(AchievementId id) {
	}
}
