/*
 * Shows a reward popup with a message and an icon, for either an item or a consumable. Each init
 * adds a DestroyMe component with a 3 second time and the caller's onFinish callback.
 */
using System;
using System.Collections.Generic;
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

public class CliclableReward : MonoBehaviour {
    [Serializable]
    public class ConsumableElement
    {
        public Sprite sprite;
        public ConsumableType type;
    }

    public List<ConsumableElement> consumables;
    public GameObject consumableFX;
    public Text rewardText;
    public Image rewardIcon;

    public void InitWithItem(int itemId, Action onFinish) {
        rewardText.text = Manager.Get<TranslationsManager>().GetText("reward.item", "You got one!");
        rewardIcon.sprite = ItemElement.LoadImage(itemId);
        gameObject.AddComponent<DestroyMe>().Init(3f, onFinish);
    }

    public void SetText(string text) {
        rewardText.text = text;
    }

    public void InitWithConsumable(ConsumableType consumable, Action onFinish) {
        var type = (int) consumable;
        // Consumable values below 3 map to the food_0, food_1 and food_2 translation keys, and any
        // other value maps to soap; for example, value 1 gives food_1.
        var consumKey = type < 3 ? "food_" + type : "soap";

        rewardText.text = string.Format(Manager.Get<TranslationsManager>().GetText("reward.consumable", "You got one {0}!"), Manager.Get<TranslationsManager>().GetText(consumKey, string.Empty));
        rewardIcon.sprite = getConsum(consumable);

        // Like the item path, closes itself and calls onFinish after 3 seconds.
        gameObject.AddComponent<DestroyMe>().Init(3f, onFinish);
    }

    private Sprite getConsum(ConsumableType consumable) {
        // Returns the sprite of the first consumables entry with a matching type, so the list
        // needs an entry for every type passed in.
        return consumables.Find(consum => consumable == consum.type).sprite;
    }
}
