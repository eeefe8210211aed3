using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The main menu's connector with the MainMenu component and its controls.</summary>
static class MainMenuUi
{
    public static void Build(Transform canvas)
    {
        var menu = Screen<MainMenuConnector>("MainMenu", canvas);
        menu.gameObject.AddComponent<MainMenu>();
    }
}
