using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
	[Fact]
	public void StartBonusIsPaidOnceAndGoldSurvivesARestart()
	{
		Assert.Equal(500, MainController.Instance.allgold);
		Run("tap Play");
		Assert.Equal("$ 500", Text("GoldValueLabel"));

		Restart();
		Assert.Equal(500, MainController.Instance.allgold);
	}
}
