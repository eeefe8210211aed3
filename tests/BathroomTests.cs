/*
 * Runs the game as a separate process with a saved player in the bathroom at Bath 40, then checks
 * the printed screens. The player scrubs with soap, rinses with water and taps the soap again.
 */
using System;
using System.Linq;
using Xunit;

public class BathroomTests
{
    /// <summary>Moves over an n x n grid of screen points, row by row.</summary>
    static string Sweep(int x, int y, int step, int n)
    {
        // The moves go row by row, with i % n stepping x and i / n stepping y. Sweep(181, 99, 39,
        // 10) gives 100 moves from (181, 99) to (532, 99), then (181, 138), ending at (532, 450).
        return string.Join(";", Enumerable.Range(0, n * n).Select(i => "move " + (x + i % n * step) + " " + (y + i / n * step)));
    }

    [Fact]
    public void SoapThenWaterWashesThePet()
    {
        var dir = Play.Player("<petName>Tom</petName><tutorialStep>End</tutorialStep>"
            + "<currentRoom>Bathroom</currentRoom><meters><float>100</float><float>40</float><float>100</float></meters>");
        // Each show prints the Water button once, so four shows split into five parts.
        var output = Play.Run("wait 1;tap Play;wait 2;tap Soap;show;press 181 99;" + Sweep(181, 99, 39, 10) + ";release;show;tap Water;press 200 110;"
            + Sweep(200, 110, 60, 6) + ";release;wait 1;show;tap Soap;show", dir).Split("[Water]");
        Assert.Equal(5, output.Length);
        Assert.StartsWith(" (off)", output[1]);
        Assert.Contains("Bath: 40%", output[2]);
        Assert.DoesNotContain("(off)", output[2].Split('\n')[0]);
        Assert.Contains("Bath: 100%", output[3]);
        Assert.Contains("ad soap", output[3]);
        Assert.Contains("SoapCount: 1", output[3]);
    }
}
