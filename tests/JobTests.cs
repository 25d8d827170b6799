using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void PlayingTheTutorialLevelCompletesIt()
	{
		using (var game = new TestGame())
		{
			game.ToLevelSelect();
			game.Run("send 01 OnClick", "wait 3", "click 306 105", "wait 4");
			Assert.Contains("label \"Level Complete\"", game.Screen());
			game.Run("send OK OkClicked", "wait 3");
			Assert.Equal("LevelSelect", Player.SceneName);
			Assert.Contains("c01", GameState.Instance.LevelsCompleted);
			game.AssertNoErrors();
		}
	}
}
