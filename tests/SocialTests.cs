/*
 * A scripted social visit is checked against the printed shows and the save, proving the visit
 * leaves the player's saved data untouched.
 */
using System.Text.RegularExpressions;
using Xunit;

public class SocialTests
{
    [Fact]
    public void VisitShowsOtherPetsAndCloseBringsBackThePlayersOwnUnsaved()
    {
        var dir = Play.Player("<currentClothes head\\=\"0\" /><petName>Tom</petName><tutorialStep>End</tutorialStep><currentRoom>Bathroom</currentRoom>");
        // This first run only produces a save, whose playerData line becomes the baseline for the
        // final comparison.
        Play.Run("wait 1;tap Play;wait 2", dir);
        var saved = Regex.Match(Play.Saved(dir), "playerData=.*").Value;

        // Seed 1: John (likes 11) in a crown, then Puppy, whose bathroom is at level 2 (towels).
        var output = Play.Run("wait 1;tap Play;wait 2;tap Social;tap Soap;wait 1;show;tap crown_head;tap Like;tap Like;show;tap NextPet;show;"
            + "tap VisitBathroom;wait 1;tap Towels;tap SocialClose;wait 2;show;tap Towels;tap crown_head", dir);
        // Index 0 is the text before the first show, so shows[1] to shows[4] are the four shows in
        // order.
        var shows = output.Split("[PetName]");
        Assert.Contains("VisitedName: John\n[Like]\nLikes: 11\n", shows[1]);
        Assert.Contains("Likes: 12\n", shows[2]);
        Assert.Contains("VisitedName: Puppy\n", shows[3]);
        Assert.DoesNotContain("VisitedName", shows[4]);
        Assert.Contains("[Bathroom]\n", shows[4]);
        // The two taps at the end of the script, made after SocialClose, both fail.
        Assert.Matches("tap Towels: not found\ntap crown_head: not found\n$", output);
        // The player's own room menu is hidden while visiting.
        Assert.Contains("tap Soap: not found", output);
        // Three failures in all: the Soap tap while visiting and the two final taps.
        Assert.Equal(3, Regex.Matches(output, "not found").Count);
        // The like and the visit changed nothing in the saved playerData.
        Assert.Equal(saved, Regex.Match(Play.Saved(dir), "playerData=.*").Value);
    }
}
