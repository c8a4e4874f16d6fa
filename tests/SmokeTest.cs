using Xunit;

public class SmokeTest
{
	[Fact]
	public void NewGameStartsAtWaveOne()
	{
		Play.NewGame();
		Assert.Equal("Wave 1", Play.Text("Wave Text"));
	}
}
