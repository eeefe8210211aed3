/*
 * Builds the hidden main menu screen and puts MainMenu on the connector's own object. It then
 * fills MainMenu's fields: three meters from Meter, the pet name button and its text, the sound
 * button, six room and feature buttons, and the reward popup prefab from RewardPopup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The main menu's connector with the MainMenu component and its controls.</summary>
static class MainMenuUi
{
    public static void Build(Transform canvas)
    {
        var menu = Screen<MainMenuConnector>("MainMenu", canvas);
        // MainMenu shares the connector's object, so it is hidden and shown along with it.
        var main = menu.gameObject.AddComponent<MainMenu>();
        main.foodBar = Meter("FoodMeter", "Food", menu.transform);
        main.bathBar = Meter("BathMeter", "Bath", menu.transform);
        main.funBar = Meter("FunMeter", "Fun", menu.transform);

        main.petNameButton = Ui<Button>("PetName", menu.transform);
        main.petNameText = Label("Name", main.petNameButton.transform);

        main.soundButton = Ui<Button>("Sound", menu.transform);
        // The sound button's two icons exist only as children, and no field holds either of them.
        Ui<Image>("icon_on", main.soundButton.transform);
        Ui<Image>("icon_off", main.soundButton.transform);

        main.kitchenButton = Ui<Button>("Kitchen", menu.transform);
        main.bathroomButton = Ui<Button>("Bathroom", menu.transform);
        main.playroomButton = Ui<Button>("Playroom", menu.transform);
        main.closetButton = Ui<Button>("Closet", menu.transform);
        main.upgradeButton = Ui<Button>("Upgrade", menu.transform);
        main.socialButton = Ui<Button>("Social", menu.transform);
        main.rewardPopup = RewardPopup();
    }

    /// <summary>The reward popup prefab: its text, its icon and a sprite per consumable.</summary>
    static CliclableReward RewardPopup()
    {
        var reward = Prefab("RewardPopup", typeof(RectTransform), typeof(CliclableReward)).GetComponent<CliclableReward>();
        reward.rewardText = Label("RewardText", reward.transform);
        reward.rewardIcon = Ui<Image>("RewardIcon", reward.transform);
        reward.consumables = new List<CliclableReward.ConsumableElement>();
        // Adds one element per ConsumableType value, in the order Enum.GetValues returns them,
        // with each sprite named after the lowercased value name.
        foreach (ConsumableType type in System.Enum.GetValues(typeof(ConsumableType)))
        {
            reward.consumables.Add(new CliclableReward.ConsumableElement { type = type, sprite = Sprite(type.ToString().ToLower()) });
        }
        return reward;
    }

    /// <summary>A ProgressBar with its fill and its text ("N%").</summary>
    static ProgressBar Meter(string name, string textName, Transform parent)
    {
        var bar = Ui<ProgressBar>(name, parent);
        bar.fill = Ui<Image>("Fill", bar.transform).transform;
        // The percent label takes textName as its name and starts empty; only fill is assigned on
        // the bar.
        Label(textName, bar.transform);
        return bar;
    }
}
