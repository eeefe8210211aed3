/*
 * The whole tutorial is played in one scripted run on a new folder, checking the order of the
 * steps, where the pointing hand appears, the one-time reward and the saved unlocked item.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void NewPlayerIsLedFromNamingToTheEndAndGetsTheRewardItem()
    {
        var dir = Play.NewFolder();
        // The press, move and release drag Food0 upward, which makes up the feeding step.
        var output = Play.Run("wait 1;tap Play;wait 2;show;tap Accept;wait 1;show;tap Closet;wait 1;tap TutorialOk;wait 1;show;"
            + "tap Head_3;wait 0.5;show;tap Kitchen;wait 1;show;tap Food0;press 360 200;move 360 150;release;wait 1;show;"
            + "tap Playroom;wait 1;show;tap Music;wait 14;tap OK;wait 2;show;wait 3;show", dir);
        // The steps must be logged in exactly this order.
        Assert.Equal(new[] { "GoToClothes", "Dress", "Feeding", "Minigame", "Playing", "End" },
            Regex.Matches(output, "Tutorial step set: (\\w+)").Select(m => m.Groups[1].Value));
        // The hand at: nothing (naming), Closet, the first clothes item (dressing), Kitchen, Food0, Playroom, Music, nothing after.
        var shows = output.Split("[Social]");
        // The script prints nine shows, and Skip(1) drops the text before the first one.
        Assert.Equal(new[] { false, true, true, true, true, true, true, false, false },
            shows.Skip(1).Select(show => show.Contains("Hand: tap here")));
        // shows[8] is the show printed two seconds after OK, the first one after the music game.
        Assert.Contains("RewardText: You got a new clothes item!", shows[8]);
        Assert.DoesNotContain("RewardText", shows[9]);
        // Item 2 is the only entry in the saved unlocked list.
        Assert.Contains("<unlockedItems>\\n    <int>2</int>\\n  </unlockedItems>", Play.Saved(dir));
        // Once: the next start shows no reward.
        Assert.DoesNotContain("RewardText", Play.Run("wait 1;tap Play;wait 2;show", dir));
    }
}
