using Xunit;

public class StartTests
{
    [Fact]
    public void TitleShowsPlayAndPlayLeavesIt()
    {
        var output = Play.Run("wait 1;show;tap Play;wait 2;show");
        Assert.Contains("[Play]", output);
        Assert.Contains("sound tranission", output);
    }
}
