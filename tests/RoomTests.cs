/*
 * Each test drives the game through several scripted runs that share one save folder, so every run
 * starts in the room the previous run saved. The checks read two things: the bracketed button
 * names printed by "show", which tell which room menu is open, and the saved text from Play.Saved,
 * which holds the current room and the room levels.
 */
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Every script in this class opens with this prefix, which taps Play and waits out the two
    /// seconds before the room accepts taps.
    /// </summary>
    const string Start = "wait 1;tap Play;wait 2;";

    [Fact]
    public void RoomButtonsShowTheirMenusAndFoodInHandKeepsTheKitchen()
    {
        // Only the first run taps Accept; the later runs reuse this folder and start from whatever
        // room the previous run saved.
        var dir = Play.NewFolder();
        var bathroom = Play.Run(Start + "tap Accept;wait 1;tap Bathroom;wait 1;show", dir);
        Assert.Contains("[Soap]", bathroom);
        Assert.DoesNotContain("[Food0]", bathroom);
        Assert.Contains("<currentRoom>Bathroom</currentRoom>", Play.Saved(dir));

        var playroom = Play.Run(Start + "tap Playroom;wait 1;show", dir);
        Assert.Contains("[Music]", playroom);
        Assert.DoesNotContain("[Soap]", playroom);
        Assert.Contains("<currentRoom>Playroom</currentRoom>", Play.Saved(dir));

        // Food in hand: the bathroom button is refused and the kitchen stays.
        var kitchen = Play.Run(Start + "tap Kitchen;wait 1;tap Food0;tap Bathroom;wait 1;show", dir);
        // Food0 still listed and Soap absent show that the refused tap left the kitchen menu open,
        // not just the saved room.
        Assert.Contains("[Food0]", kitchen);
        Assert.DoesNotContain("[Soap]", kitchen);
        Assert.Contains("<currentRoom>Kitchen</currentRoom>", Play.Saved(dir));

        var closet = Play.Run(Start + "tap Closet;wait 1;show", dir);
        Assert.Contains("[HeadButton]", closet);
        Assert.DoesNotContain("[Food0]", closet);
        Assert.Contains("<currentRoom>Closet</currentRoom>", Play.Saved(dir));
    }

    [Fact]
    public void UpgradeShowsTheNextLevelUntilTheTop()
    {
        var dir = Play.NewFolder();
        // The second Table tap comes after the upgrade and its two-second wait.
        var output = Play.Run(Start + "tap Accept;wait 1;tap Table;tap Upgrade;wait 2;tap Table", dir);
        Assert.Contains("ad room_upgrade", output);
        // Exactly one of the two Table taps finds nothing.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "tap Table: not found"));
        // The saved text holds literal backslash-n sequences, which the escaped pattern matches,
        // so any run of those or spaces may sit between the room and its level.
        Assert.Matches(@"Kitchen</room>(\\n| )*<level>1</level>", Play.Saved(dir));

        // Back into the kitchen at its top level, the Upgrade button asks for no ad during the camera's turn.
        var top = Play.Run(Start + "tap Stove;tap Upgrade;wait 2;tap Stove;show;tap Bathroom;wait 1;tap Kitchen;wait 0.1;tap Upgrade", dir);
        // A single ad line across the whole run means the first Upgrade tap asked for one, while
        // the last tap, made 0.1 s after returning to the kitchen, did not.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(top, "tap Stove: not found"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(top, "ad room_upgrade"));
        Assert.DoesNotContain("[Upgrade]", top);
        Assert.Matches(@"Kitchen</room>(\\n| )*<level>2</level>", Play.Saved(dir));
    }
}
