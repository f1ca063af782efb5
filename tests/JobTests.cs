using Xunit;

public class JobTests {
	[Fact]
	public void NewGameOpensBerryAndMakesWoodAndTheFirstWorkshopUnlockable () {
		Assert.Equal(new[] { "True", "False", "True", "True", "0" }, Player.Run(
			"R.rows[0].rect.gameObject.activeSelf", "R.rows[1].rect.gameObject.activeSelf",
			"R.rows[1].unlockRect.gameObject.activeSelf", "Workshops.rows[0].unlockPanel.activeSelf", "Game.current.goldText.text"));
	}
}
