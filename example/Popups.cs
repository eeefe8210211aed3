using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States;
using static Kit;

/// <summary>The popups' and other screens' connectors: naming, tutorial window, decide, message, rate-us, support, social.</summary>
static class Popups
{
    public static void Build(Transform canvas)
    {
        var naming = Screen<NamingPopupConnector>("NamingPopup", canvas);
        naming.hiText = Label("Hi", naming.transform, "Hi!");
        naming.titleText = Label("Title", naming.transform, "Name your pet");
        naming.subtitleText = Label("Subtitle", naming.transform);
        naming.messageText = Label("Message", naming.transform);
        naming.input = Ui<InputField>("NameInput", naming.transform);
        naming.closeButton = Ui<Button>("Close", naming.transform);
        naming.acceptButton = Ui<Button>("Accept", naming.transform);

        var tutorial = Screen<TutorialWindowConnector>("TutorialWindow", canvas);
        tutorial.messageText = Label("TutorialText", tutorial.transform);
        tutorial.okButton = Ui<Button>("TutorialOk", tutorial.transform);
    }
}
