/*
 * Holds the title screen's play button, which TitleState wires up.
 */
using UnityEngine.UI;
using Common.Managers.States.UI;

public class TitleConnector : UIConnector
{
    public Button playButton;
}
