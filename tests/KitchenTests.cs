/*
 * Runs the game as a separate process with a returning player in the kitchen, Food at 50, then
 * checks the printed screen after feeding.
 */
using Xunit;

public class KitchenTests
{
    /// <summary>A returning player (tutorial done) in the kitchen with the Food meter at 50.</summary>
    static string Player(string consumables)
    {
        return Play.Player("<petName>Tom</petName><tutorialStep>End</tutorialStep>" + consumables
            + "<meters><float>50</float><float>100</float><float>100</float></meters>");
    }

    [Fact]
    public void ThrownFoodHitsThePet()
    {
        // No SoapCount shows, so the Bathroom tap during the throw left the kitchen on screen. The
        // hit raises Food from 50 to 75.
        var output = Play.Run("wait 1;tap Play;wait 2;tap Food1;tap Bathroom;wait 1;press 360 200;move 360 150;release;wait 1;show", Player(""));
        Assert.DoesNotContain("SoapCount", output);
        Assert.Contains("Food1Count: 2", output);
        Assert.Contains("Food: 75%", output);
    }

    [Fact]
    public void NoFoodShowsTheAdAndGrantsItsAmount()
    {
        // The first consumable count is 0, so tapping Food0 prints the food ad, and afterwards the
        // count shows 3.
        var output = Play.Run("wait 1;tap Play;wait 2;tap Food0;show", Player("<consumables><int>0</int><int>3</int><int>3</int><int>1</int></consumables>"));
        Assert.Contains("ad food", output);
        Assert.Contains("Food0Count: 3", output);
    }
}
