/*
 * Text and OK button of the tutorial message window that TutorialWindowState fills.
 */
using UnityEngine.UI;
using Common.Managers.States.UI;

public class TutorialWindowConnector : UIConnector
{
    public Text messageText;
    public Button okButton;
}
