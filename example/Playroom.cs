/*
 * Builds the playroom menu prefab: the menu component plus its music and balloon buttons, wired to
 * its fields.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The playroom's menu prefab and its parts.</summary>
static class Playroom
{
    public static GameObject MenuPrefab()
    {
        var menu = Prefab("PlayroomMenu", typeof(RectTransform), typeof(PlayroomMenu)).GetComponent<PlayroomMenu>();
        menu.musicButton = Ui<Button>("Music", menu.transform);
        menu.balloonButton = Ui<Button>("Balloon", menu.transform);
        return menu.gameObject;
    }
}
