/*
 * An empty connector; MainMenuState uses the MainMenu component on the same object.
 */
using UnityEngine;
using Common.Managers.States.UI;

public class MainMenuConnector : UIConnector {}
