using Common.Managers;
using UnityEngine;

/// <summary>
/// Plain C# class, made on the first read of Instance, which loads the saved player or starts a
/// new one.
/// </summary>
public class DataManager
{
    private static DataManager _instance;

    public static DataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataManager();
            }
            return _instance;
        }
    }

    public PlayerData playerData;

    #region music game
    public float music_game_miss_cost = 1;
    public float music_game_perfect_hit_value = 3;
    public float music_game_great_hit_value = 2;
    public float music_game_good_hit_value = 1;
    // Hit windows as multiples of the hit centre: perfect inside great inside good.
    public float music_game_perfect_range_down = 0.96f;
    public float music_game_perfect_range_up = 1.04f;
    public float music_game_great_range_down = 0.92f;
    public float music_game_great_range_up = 1.08f;
    public float music_game_good_range_down = 0.85f;
    public float music_game_good_range_up = 1.15f;
    public int need_for_next_combo = 5;
    #endregion

    private DataManager()
    {
        playerData = PlayerData.LoadFromPlayerPrefs();
    }

    private SettingsModule settings
    {
        get { return Manager.Get<ModelManager>().settingsModel; }
    }

    #region clothes
    public bool canUseItem(int itemId)
    {
        if (playerData.unlockedItems.Contains(itemId))
            return true;
        SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.getItemByUniqueID(itemId);
        return getNumberOfAdsToUnlockItem(item.category, item.categoryId) == 0;
    }

    /// <summary>
    /// The first batch of a category is free; batch n costs the base cost plus the batch ads
    /// number times (n - 1), counted against the ads watched in the category.
    /// </summary>
    public int getNumberOfAdsToUnlockItem(ClothesCategories category, int categoryId)
    {
        int batch = categoryId / settings.GetBatchSizeAdsNum();
        if (batch == 0)
            return 0;
        int cost = settings.GetClothesBaseAdsCost() + settings.GetClothesBatchAdsNum() * (batch - 1);
        return System.Math.Max(0, cost - playerData.watchedAdsClothes[(int)category]);
    }
    #endregion

    #region consumables
    public int GetFoodCountForAd(int foodId)
    {
        return settings.GetFoodReward(foodId);
    }

    public int getFoodPower(int foodId)
    {
        return settings.GetFoodPower(foodId);
    }

    public ConsumableType getRandomConsumable()
    {
        return (ConsumableType)Random.Range(0, playerData.consumables.Length);
    }

    public bool CanSpawnPackage()
    {
        return !playerData.hasPackage;
    }
    #endregion

    public int getCurrentRoomLevel(RoomsEnum room)
    {
        return playerData.GetRoomLevel(room);
    }

    public void AddToMeter(int value, MeterType meter)
    {
        playerData.AddToMeter(value, meter);
    }
}
