using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Taps in the rooms: the pet, the playroom's toys and the gift box.</summary>
public class TapTests
{
    // A returning player (tutorial and its reward done) in the room, the Fun meter at 50.
    static string Player(string room)
    {
        return Play.Player("<meters><float>100</float><float>100</float><float>50</float></meters>"
            + "<unlockedItems><int>2</int></unlockedItems><petName>Tom</petName><tutorialStep>End</tutorialStep><currentRoom>" + room + "</currentRoom>");
    }

    [Fact]
    public void PettingRaisesFunTheBallIsPushedAndAToySometimesGivesAnItem()
    {
        var dir = Player("Playroom");
        // A show every 50 taps (2 s) catches each item popup, which stays 3 s.
        var teddy = string.Concat(Enumerable.Repeat(string.Concat(Enumerable.Repeat("tap Teddy;", 50)) + "show;", 20));
        // The transition's cover takes the second Play tap, so one pet is made and petting it counts.
        var output = Play.Run("wait 1;tap Play;tap Play;wait 2;tap Pet;show;tap Ball;wait 1;tap Ball;" + teddy + "wait 3.1;show", dir);
        Assert.Contains("tap Play: blocked", output);
        Assert.Contains("Fun: 56%", output);
        // The ball's push, drawn from where the ball is: it moved between the two taps.
        var rays = Regex.Matches(output, @"ray (\(.*?\))");
        Assert.Equal(2, rays.Count);
        Assert.NotEqual(rays[0].Groups[1].Value, rays[1].Groups[1].Value);
        Assert.Contains("RewardText: You got a new clothes item!", output);
        Assert.DoesNotContain("RewardText", output.Substring(output.LastIndexOf("[Music]")));
        Assert.Matches(@"<unlockedItems>\\n    <int>2</int>\\n    <int>\d+</int>", Play.Saved(dir));
    }

    [Fact]
    public void GiftFallsAfterAMinuteAndOpensToAConsumableAfterATrip()
    {
        var dir = Player("Kitchen");
        var output = Play.Run("wait 1;tap Play;wait 2;tap GiftBox;wait 61;tap Bathroom;wait 2;tap Kitchen;wait 2;tap GiftBox;wait 0.5;show;wait 3;show", dir);
        Assert.Contains("tap GiftBox: not found", output);
        var shows = output.Split("[Food0]");
        var name = Regex.Match(shows[1], "RewardText: You got one (.+)!").Groups[1].Value;
        int type = Array.IndexOf(new[] { "Apple", "Sandwich", "Cake", "Soap" }, name);
        var counts = new[] { 3, 3, 3, 1 };
        counts[type]++;
        Assert.Equal(counts, Regex.Matches(Play.Saved(dir), @"<int>(\d+)</int>").Take(4).Select(m => int.Parse(m.Groups[1].Value)));
        if (type < 3)
        {
            Assert.Contains("Food" + type + "Count: 4", shows[1]);
        }
        Assert.DoesNotContain("RewardText", shows[2]);
    }
}
