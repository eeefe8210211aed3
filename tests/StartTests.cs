/*
 * Start-up behaviour is checked across runs on one folder: naming the pet, renaming it, the sound
 * switch and the meters' fall over time.
 */
using System;
using Xunit;

public class StartTests
{
    const string Start = "wait 1;tap Play;wait 2;";

    [Fact]
    public void NewPlayerNamesThePetAndTheNextRunKeepsIt()
    {
        var dir = Play.NewFolder();
        // A fresh folder shows the Play button first, then the name input once Play is tapped.
        var output = Play.Run("wait 1;show;tap Play;wait 2;show;type Rex;tap Accept;wait 1;show", dir);
        Assert.Contains("[Play]", output);
        Assert.Matches("NameInput: <.+>", output);
        // Carriage returns are stripped so the newline-based pattern holds whatever line endings
        // the output uses.
        Assert.Matches(@"Food: \d+%\nBath: \d+%\nFun: \d+%\n\[PetName\]\nName: Rex\n", output.Replace("\r", ""));

        // The name button renames the pet, again and again, over the menu, whose buttons the popup covers.
        var again = Play.Run(Start + "show;tap PetName;tap Food0;type Max;tap Accept;tap PetName;type Leo;tap Accept;wait 1;show", dir);
        // The name popup covers the menu, so the Food0 tap never reaches it.
        Assert.Contains("tap Food0: blocked", again);
        Assert.Contains("Name: Rex", again);
        Assert.DoesNotContain("NameInput", again);
        Assert.Contains("Name: Leo", again);
        // Both shows in this run print the kitchen menu.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(again, @"\[Kitchen\]\n").Count);
    }

    [Fact]
    public void SoundButtonSwitchesTheSoundOffAndOn()
    {
        var dir = Play.NewFolder();
        // The sound setting made here carries over to the later runs through the shared folder.
        Play.Run(Start + "tap Accept;wait 1;tap Sound", dir);
        // Off: the music game's music is silent too.
        const string music = "tap Playroom;wait 2;tap Music;wait 6";
        // With sound off, no sound line appears at all.
        Assert.DoesNotContain("sound ", Play.Run(Start + music, dir));
        var on = Play.Run(Start + "tap Sound;" + music, dir);
        Assert.Contains("sound tranission", on);
        Assert.Contains("sound pet_party_new_v1", on);
    }

    [Fact]
    public void MetersFallForTheTimeSinceTheyWereSet()
    {
        // Full meters set 200 s ago: food falls 0.069 a second, bath 0.138, fun 0.104.
        long then = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 200;
        var dir = Play.Player($"<petName>Tom</petName><tutorialStep>End</tutorialStep><metersTime><long>{then}</long><long>{then}</long><long>{then}</long></metersTime>");
        var output = Play.Run(Start + "show", dir);
        // 100 minus 200 times 0.069 is 86.2, minus 200 times 0.138 is 72.4, and minus 200 times
        // 0.104 is 79.2; the few seconds of the run can pull the first two down by one point.
        Assert.Matches(@"Food: 8[56]%\nBath: 7[12]%\nFun: 79%", output.Replace("\r", ""));
    }
}
