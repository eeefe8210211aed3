using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class MinigameTests
{
    const string Start = "wait 1;tap Play;wait 2;";

    [Fact]
    public void HitScoresAndTheThirdMissEndsTheMusicGame()
    {
        // 7 s after the music button the first bubble is in its lane's window: of three taps one
        // hits and two miss; the next tap finds no bubble in the window, the third miss.
        var output = Play.Run(Start + "tap Accept;wait 2;tap Playroom;wait 2;tap Music;wait 7;"
            + "tap LaneButton1;tap LaneButton2;tap LaneButton3;show;tap LaneButton1;show");
        Assert.Contains("sound main_success", output);
        var playing = output.Substring(0, output.IndexOf("sound main_success"));
        Assert.Contains("HitCounter: Points: 1", playing);
        Assert.Contains("Heart: life 1", playing);
        Assert.DoesNotContain("[OK]", playing);
        Assert.Equal(3, Regex.Matches(output, "sound fail").Count);
        // The end shows no life left.
        var ended = output.Substring(output.IndexOf("sound main_success"));
        Assert.Contains("[OK]", ended);
        Assert.DoesNotContain("Heart", ended);
    }

    [Fact]
    public void OkOnTheCompletionScreenReturnsToTheMenuWithMoreFun()
    {
        var dir = Play.NewFolder();
        Play.Run(Start + "tap Accept;wait 1", dir);
        var save = Path.Combine(dir, "PlayerPrefs.txt");
        File.WriteAllText(save, Play.Saved(dir).Replace(@"<float>100</float>\n  </meters>", @"<float>40</float>\n  </meters>"));
        // No taps: three bubbles reach their lanes' ends after about 5 s of play.
        var output = Play.Run(Start + "tap Playroom;wait 2;tap Music;wait 12;show;tap OK;wait 2;show", dir);
        Assert.Contains("Percent: 5%", output);
        var menu = output.Substring(output.LastIndexOf("[OK]"));
        Assert.Contains("[Music]", menu);
        Assert.InRange(int.Parse(Regex.Match(menu, @"Fun: (\d+)%").Groups[1].Value), 41, 45);
    }

    [Fact]
    public void BalloonRunEndsOnTheCompletionScreenAndOkReturnsToTheMenu()
    {
        var output = Play.Run(Start + "tap Accept;wait 2;tap Playroom;wait 2;tap Balloon;wait 2;show;"
            + "tap Player;wait 0.3;tap Player;wait 3;show;tap OK;wait 2;show");
        var parts = output.Split("sound main_success");
        Assert.Contains("TapToStart: Tap to start", parts[0]);
        Assert.Contains("Percent: 2%", parts[1]);
        Assert.DoesNotContain("TapToStart", parts[1]);
        Assert.Contains("[Balloon]", parts[1].Substring(parts[1].IndexOf("[OK]")));
    }
}
