/*
 * Runs the game as a separate process with a saved player wearing head item 0. Each test taps
 * closet buttons, then checks the printed screens and the saved PlayerPrefs file.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The closet: dressing the pet and unlocking clothes by ads (heads 0, 3 free; 6, 9 one ad; 12 two).</summary>
public class ClosetTests
{
    // A saved player wearing head item 0, at the given tutorial step.
    static string Player(string step)
    {
        // The C# literal yields head\="0", the same escaped form the asserts look for in the saved
        // file.
        return Play.Player("<currentClothes head\\=\"0\" /><petName>Tom</petName><tutorialStep>" + step + "</tutorialStep>");
    }

    [Fact]
    public void TutorialClearsClothesThenTappingAnItemWearsItAndTheCategoryButtonStepsOn()
    {
        var dir = Player("GoToClothes");
        // Splitting at the category button's line gives each show its own part; shows[1] is the
        // first show.
        var shows = Play.Run("wait 1;tap Play;wait 2;tap Closet;wait 1;tap TutorialOk;wait 0.5;show;tap Head_3;wait 0.5;show", dir).Split("[HeadButton]");
        Assert.DoesNotContain("selected", shows[1]);
        Assert.Contains("Tutorial step set: Feeding", shows[1]);
        Assert.Contains("[Head_3]\nSelectedText: selected", shows[2]);
        Assert.Contains("head\\=\"3\"", Play.Saved(dir));

        // A second run in the same folder loads the saved progress. The head category button moves
        // the choice to item 6, which is saved and marked selected while its ad count still shows.
        shows = Play.Run("wait 1;tap Play;wait 2;tap Closet;wait 1;tap HeadButton;wait 0.5;show", dir).Split("[HeadButton]");
        Assert.Contains("[Head_6]\nAdsNumber: 1\nSelectedText: selected", shows[1]);
        Assert.Contains("head\\=\"6\"", Play.Saved(dir));
    }

    [Fact]
    public void LockedItemCountsDownItsAdsThenCanBeWorn()
    {
        var dir = Player("End");
        // The first two taps on item 12 each print a clothes ad and lower its count from 2 to 1,
        // then to none. The third tap wears it.
        var output = Play.Run("wait 1;tap Play;wait 2;tap Closet;wait 1;show;tap Head_12;wait 0.5;show;tap Head_12;wait 0.5;show;tap Head_12;wait 0.5;show", dir);
        var shows = output.Split("[HeadButton]");
        Assert.Contains("[Head_12]\nAdsNumber: 2", shows[1]);
        Assert.Contains("[Head_12]\nAdsNumber: 1", shows[2]);
        Assert.DoesNotContain("AdsNumber", shows[3]);
        Assert.Contains("[Head_12]\nSelectedText: selected", shows[4]);
        Assert.Equal(2, Regex.Matches(output, "ad clothes").Count);
        Assert.Contains("head\\=\"12\"", Play.Saved(dir));
    }
}
