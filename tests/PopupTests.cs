using System;
using System.IO;
using System.Text.RegularExpressions;
using Common.Managers;
using UnityEngine;
using Xunit;

/// <summary>The rate-us prompt and support (from the start command), the yes/no and message popups (in this process).</summary>
public class RateUsTests
{
    [Fact]
    public void AfterPlayTimePromptLeadsToSupportAndFiveStarsRateForGood()
    {
        var dir = Play.NewFolder();
        Play.Run("wait 1;tap Play;wait 2;tap Accept;wait 300", dir);
        var output = Play.Run("wait 1;tap Play;wait 2;show;tap Star3;tap Rate;show;tap SupportReturn;show;tap Star5;tap Rate;wait 1;show", dir);
        Assert.Contains("RateTitle:", output);
        Assert.Contains("SupportMessage: Sorry to hear that! Tell us what we can do better.", output);
        Assert.DoesNotContain("SupportEmail", output);
        Assert.True(output.LastIndexOf("RateTitle:") > output.LastIndexOf("SupportMessage:"));
        Assert.Contains("url market://details?id=com.example.pet", output);
        // The prompt closes onto the live main menu.
        var after = output.Substring(output.LastIndexOf("url market://"));
        Assert.Contains("[Kitchen]", after);
        Assert.DoesNotContain("(off)", after);

        // Past the next reminder time (first one plus the interval), a rated game asks no more.
        Assert.DoesNotContain("RateTitle:", Play.Run("wait 700;tap Play;wait 2;show", dir));
    }
}

[Collection("engine")]
public class PopupTests
{
    [Fact]
    public void CallersYesNoPopupRunsItsCallbackAndCloses()
    {
        InProcessGame.Start();
        var machine = Manager.Get<StateMachineManager>();
        var below = machine.currentState;
        int yes = 0, no = 0;
        machine.PushState<DecidePopupState>(new DecidePopupParams(() => yes++, () => no++, "Sell the hat?"));
        var output = InProcessGame.Run("show;tap Yes;wait 0.1;show");
        Assert.Contains("DecideMessage: Sell the hat?", output);
        Assert.Single(Regex.Matches(output, @"\[Yes\]"));
        Assert.Equal((1, 0), (yes, no));
        Assert.Same(below, machine.currentState);

        // Opened again, the same screen runs only this opening's callback and closes onto the live menu.
        machine.PushState<DecidePopupState>(new DecidePopupParams(() => yes++, () => no++, "Sell the shoes?"));
        var again = InProcessGame.Run("tap No;wait 0.1;show");
        Assert.Equal((1, 1), (yes, no));
        Assert.Same(below, machine.currentState);
        Assert.Contains("[Kitchen]", again);
    }

    [Fact]
    public void MessagePopupShowsItsTextsAndClosesWithItsButton()
    {
        InProcessGame.Start();
        var machine = Manager.Get<StateMachineManager>();
        var below = machine.currentState;
        machine.PushState<PopupMessageState>();
        UnityEngine.Object.FindObjectOfType<PopupMessageConnector>().Init("No connection", "Oops");
        var output = InProcessGame.Run("show;tap MessageClose;wait 0.1;show");
        Assert.Contains("MessageTitle: Oops", output);
        Assert.Single(Regex.Matches(output, "MessageText: No connection"));
        Assert.Same(below, machine.currentState);
    }
}
