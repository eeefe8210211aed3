/*
 * Registers default values for the pet game with a ModelDescription: food rewards and power, meter
 * decay speeds, chest spawning, ad counts, the tutorial reward, a name list and push thresholds.
 * Typed getters read the values back. Each setting's key comes from one protected method, used
 * both when registering the default in FillModelDescription and when reading through the inherited
 * settings object, so a key is changed in one place. Names are parsed from one comma-separated
 * string on the first request and cached.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Managers;
using Common.Model;

public class SettingsModule : ModelModule
{
    protected string keyFoodReward(int id)
    {
        // Ids 0, 1 and 2 have defaults; id 1, for example, gives the key food.reward.power.1 with
        // a default of 2.
        return "food.reward.power." + id; 
    }

    protected string keyFoodPower(int id)
    {
        // Ids 0 to 2 have defaults of 15, 25 and 60; other ids have no registered default.
        return "foodHungerPower." + id; 
    }

    protected string keyItemProbabilityFromClick()
    {
        return "itemFromInteractiveProbability";
    }

    protected string keyHappinessFromPetting()
    { 
        return "happinesFromPetting"; 
    }

    protected string keyMetersDecreaseSpeedFood()
    {
        return "metersDecreaseSpeed.food";
    }

    protected string keyMetersDecreaseSpeedBath()
    {
        return "metersDecreaseSpeed.bath";
    }

    protected string keyMetersDecreaseSpeedFun()
    {
        return "metersDecreaseSpeed.fun";
    }

    protected string keyChestSpawnTimer()
    {
        return "chestSpawn.timeCheck";
    }

    protected string keyChestSpawnProbability()
    {
        return "chestSpawn.probability";
    }

    protected string  keyChestSpawnFirstChest()
    {
        return "chestSpawn.firstChestTime";
    }

    protected string keyClothesBatchAdsNum()
    {
        return "ads.num.unlockNextClothesBatch";
    }
    protected string keyBatchSizeAdsNum()
    {
        return "ads.num.clothesBatchSize";
    }
    protected string keyClothesBaseAdsCost()
    {
        return "ads.num.clothesBaseCost";
    }
    protected string keyRoomUpgradeAdsCost()
    {
        return "ads.num.roomUpgradeCost";
    }

    protected string keyTutorialReward()
    {
        return "tutorial.rewardItemId";
    }

    protected string keyNames()
    {
        return "name.generation";
    }

    protected string keyPushLevel(string type)
    {
        // The type is appended with no separator after level.
        return "push.settings.level" + type;
    }

    public override void FillModelDescription(ModelDescription descriptions)
    {
        // The literal type of each default matches its getter: ints for counts and ids read by
        // GetInt, floats for probabilities and speeds read by GetFloat, and a string for names.
        descriptions.AddDescription(keyFoodReward(0), 3);
        descriptions.AddDescription(keyFoodReward(1), 2);
        descriptions.AddDescription(keyFoodReward(2), 1);
        descriptions.AddDescription(keyFoodPower(0), 15);
        descriptions.AddDescription(keyFoodPower(1), 25);
        descriptions.AddDescription(keyFoodPower(2), 60);
        descriptions.AddDescription(keyItemProbabilityFromClick(), 0.005f);
        // By default bath decays fastest at 0.138, then fun at 0.104, then food at 0.069.
        descriptions.AddDescription(keyMetersDecreaseSpeedBath(), 0.138f);
        descriptions.AddDescription(keyMetersDecreaseSpeedFun(), 0.104f);
        descriptions.AddDescription(keyMetersDecreaseSpeedFood(), 0.069f);
        descriptions.AddDescription(keyHappinessFromPetting(), 6);
        descriptions.AddDescription(keyChestSpawnProbability(), 0.75f);
        descriptions.AddDescription(keyChestSpawnTimer(), 120);
        descriptions.AddDescription(keyChestSpawnFirstChest(), 60);
        descriptions.AddDescription(keyClothesBatchAdsNum(), 1);
        descriptions.AddDescription(keyBatchSizeAdsNum(), 2);
        descriptions.AddDescription(keyClothesBaseAdsCost(), 1);
        descriptions.AddDescription(keyRoomUpgradeAdsCost(), 1);
        descriptions.AddDescription(keyTutorialReward(), 2);

        // Split only on commas, so "Kitten" appears twice; spaces inside a name are kept.
        descriptions.AddDescription(keyNames(), "John,Puppy,Kitten,Yo,Angel 12,Annie0x0,poke_lol,Buddy,Bunny,Candy,Cookie,"
            + "Doggie,Flipper,Fondling,Joker,Kitten,Lollipop,Pal,Paw,Rascal,Teddy Bear,Cupcake,Muffin,Ginger");

        // Only food, dirt and fun are registered, so GetPushLevel has defaults only for MeterType
        // members whose lowercased names are these three.
        descriptions.AddDescription(keyPushLevel("food"), 0.10f);
        descriptions.AddDescription(keyPushLevel("dirt"), 0.10f);
        descriptions.AddDescription(keyPushLevel("fun"), 0.10f);
    }

    public override void OnModelDownloaded()
    {
    }

    /// <summary>
    /// Stays null until the first GetNames call parses the setting.
    /// </summary>
    List<string> names;

    public List<string> GetNames()
    {
        if (names == null)
        {
            // If the setting is empty, ParseNames returns null, so the cache stays null, the
            // string is read and parsed again on the next call, and callers get null.
            names = ParseNames(settings.GetString(keyNames()));
        }

        return names;
    }

    private List<string> ParseNames(string informations)
    {
        if (string.IsNullOrEmpty(informations))
        {
            return null;
        }

        // Split keeps empty entries, so a trailing or doubled comma would add an empty name.
        return new List<string>(informations.Split(','));
    }

    public int GetFoodReward(int foodId)
    {
        return settings.GetInt(keyFoodReward(foodId));
    }

    public int GetFoodPower(int foodId)
    {
        return settings.GetInt(keyFoodPower(foodId));
    }

    public float GetItemProbabilityFromClick()
    {
        return settings.GetFloat(keyItemProbabilityFromClick());
    }

    public float GetMeterDecreaseSpeedFood()
    {
        return settings.GetFloat(keyMetersDecreaseSpeedFood());
    }

    public float GetMeterDecreaseSpeedBath()
    {
        return settings.GetFloat(keyMetersDecreaseSpeedBath());
    }

    public float GetMeterDecreaseSpeedFun()
    {
        return settings.GetFloat(keyMetersDecreaseSpeedFun());
    }

    public int GetHappinessFromPetting()
    {
        return settings.GetInt(keyHappinessFromPetting());
    }

    public int GetIChestSpawnFirstChest()
    {
        return settings.GetInt(keyChestSpawnFirstChest());
    }

    public float GetChestSpawnProbability()
    {
        return settings.GetFloat(keyChestSpawnProbability());
    }

    public int GetChestSpawnTime()
    {
        return settings.GetInt(keyChestSpawnTimer());
    }


    public int GetClothesBatchAdsNum()
    {
        return settings.GetInt(keyClothesBatchAdsNum());
    }

    public int GetBatchSizeAdsNum()
    {
        return settings.GetInt(keyBatchSizeAdsNum());
    }

    public int GetClothesBaseAdsCost()
    {
        return settings.GetInt(keyClothesBaseAdsCost());
    }

    public int GetRoomUpgradeAdsCost()
    {
        return settings.GetInt(keyRoomUpgradeAdsCost());
    }

    public int GetTutorialReward()
    {
        return settings.GetInt(keyTutorialReward());
    }

    public float GetPushLevel(MeterType meter)
    {
        // A member named Food would read push.settings.levelfood, matching the key registered for
        // food.
        var meterString = meter.ToString().ToLower();
        return settings.GetFloat(keyPushLevel(meterString));
    }
}
