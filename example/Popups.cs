/*
 * Builds each popup connector under the canvas through Popup, so each starts hidden with its
 * background as first child. It then wires the popup's labels, inputs and buttons into the
 * connector's fields. Social.Build runs last, on the same canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States;
using static Kit;

/// <summary>The popups' and other screens' connectors: naming, tutorial window, decide, message, rate-us, support, social.</summary>
static class Popups
{
    public static void Build(Transform canvas)
    {
        var naming = Popup<NamingPopupConnector>("NamingPopup", canvas);
        // Only Hi and Title get fixed text; the subtitle and message start empty.
        naming.hiText = Label("Hi", naming.transform, "Hi!");
        naming.titleText = Label("Title", naming.transform, "Name your pet");
        naming.subtitleText = Label("Subtitle", naming.transform);
        naming.messageText = Label("Message", naming.transform);
        // The name input and the support email input are plain InputFields, with no text or limits
        // set here.
        naming.input = Ui<InputField>("NameInput", naming.transform);
        naming.closeButton = Ui<Button>("Close", naming.transform);
        naming.acceptButton = Ui<Button>("Accept", naming.transform);

        var tutorial = Popup<TutorialWindowConnector>("TutorialWindow", canvas);
        tutorial.messageText = Label("TutorialText", tutorial.transform);
        tutorial.okButton = Ui<Button>("TutorialOk", tutorial.transform);

        var decide = Popup<DecidePopupConnector>("DecidePopup", canvas);
        decide.messageText = Label("DecideMessage", decide.transform);
        decide.noButton = Ui<Button>("No", decide.transform);
        decide.yesButton = Ui<Button>("Yes", decide.transform);

        var message = Popup<PopupMessageConnector>("MessagePopup", canvas);
        message.titleText = Label("MessageTitle", message.transform);
        message.messageText = Label("MessageText", message.transform);
        message.closeButton = Ui<Button>("MessageClose", message.transform);

        // The rate-us title exists only as a child, and no field holds it.
        var rateUs = Popup<RateUsStateConnector>("RateUs", canvas);
        Label("RateTitle", rateUs.transform, "Do you like the game? Rate us!");
        rateUs.stars = new Button[5];
        // stars[i] is the button named Star(i + 1), so stars[0] is Star1 and stars[4] is Star5.
        for (int i = 0; i < 5; i++)
        {
            rateUs.stars[i] = Ui<Button>("Star" + (i + 1), rateUs.transform);
        }
        rateUs.applyButton = Ui<Button>("Rate", rateUs.transform);
        rateUs.returnButton = Ui<Button>("RateReturn", rateUs.transform);

        var support = Popup<SupportStateConnector>("Support", canvas);
        support.messageText = Label("SupportMessage", support.transform);
        support.emailInput = Ui<InputField>("SupportEmail", support.transform);
        support.returnButton = Ui<Button>("SupportReturn", support.transform);

        Social.Build(canvas);
    }
}
