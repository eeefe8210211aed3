using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common.Managers;
using UnityEngine;

/// <summary>
/// The saved player, written as XML under one PlayerPrefs key. Every change made through its
/// setters and methods is saved at once. Arrays are indexed by the enum values.
/// </summary>
public class PlayerData
{
    private const string playerPrefsKey = "playerData";
    private const float meterMax = 100;

    private static XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
    // The setters run while the serializer reads, and must not save half a player.
    private static bool loading;

    private string _petName = string.Empty;
    private TutorialSteps _tutorialStep = TutorialSteps.Naming;
    private RoomsEnum _currentRoom = RoomsEnum.Kitchen;
    private bool _hasPackage;

    public ClothesModel currentClothes = new ClothesModel();
    public int[] consumables = { 3, 3, 3, 1 };
    public float[] meters = { meterMax, meterMax, meterMax };
    public long[] metersTime;
    public List<RoomLevel> roomsLevels = new List<RoomLevel>();
    public int[] watchedAdsClothes = new int[Enum.GetValues(typeof(ClothesCategories)).Length];
    public int[] watchedAdsRooms = new int[Enum.GetValues(typeof(RoomsEnum)).Length];
    public List<int> unlockedItems = new List<int>();

    public PlayerData()
    {
        long now = Utilities.getCurrentTimeStamp();
        metersTime = new long[] { now, now, now };
    }

    public string petName
    {
        get { return _petName; }
        set { _petName = value; SaveToPlayerPrefs(); }
    }

    public TutorialSteps tutorialStep
    {
        get { return _tutorialStep; }
        set { _tutorialStep = value; SaveToPlayerPrefs(); }
    }

    public RoomsEnum currentRoom
    {
        get { return _currentRoom; }
        set { _currentRoom = value; SaveToPlayerPrefs(); }
    }

    public bool hasPackage
    {
        get { return _hasPackage; }
        set { _hasPackage = value; SaveToPlayerPrefs(); }
    }

    #region saving
    /// <summary>
    /// A new player when nothing is saved or the saved text cannot be read.
    /// </summary>
    public static PlayerData LoadFromPlayerPrefs()
    {
        string xml = PlayerPrefs.GetString(playerPrefsKey, string.Empty);
        if (string.IsNullOrEmpty(xml))
            return new PlayerData();

        loading = true;
        try
        {
            return (PlayerData)serializer.Deserialize(new StringReader(xml));
        }
        catch (InvalidOperationException e)
        {
            Debug.LogError("Saved player data could not be read: " + e.Message);
            return new PlayerData();
        }
        finally
        {
            loading = false;
        }
    }

    public void SaveToPlayerPrefs()
    {
        if (loading)
            return;
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, this);
        PlayerPrefs.SetString(playerPrefsKey, writer.ToString());
    }

    public void OnImportantDataChanged()
    {
        SaveToPlayerPrefs();
    }
    #endregion

    #region consumables
    public void AddConsumable(ConsumableType type, int count)
    {
        consumables[(int)type] += count;
        SaveToPlayerPrefs();
    }

    /// <summary>
    /// Spends one only when there is one.
    /// </summary>
    public bool IfAllowedDecraseConsumable(ConsumableType type)
    {
        if (consumables[(int)type] <= 0)
            return false;
        consumables[(int)type]--;
        SaveToPlayerPrefs();
        return true;
    }

    public int GetConsumableValue(ConsumableType type)
    {
        return consumables[(int)type];
    }
    #endregion

    #region meters
    /// <summary>
    /// The stored value less the fall since it was set, in 0..100.
    /// </summary>
    public float GetMeter(MeterType meter)
    {
        long seconds = Math.Max(0, Utilities.getCurrentTimeStamp() - metersTime[(int)meter]);
        return Mathf.Clamp(meters[(int)meter] - getMeterDecreaseSpeed(meter) * seconds, 0, meterMax);
    }

    public void AddToMeter(int value, MeterType meter)
    {
        meters[(int)meter] = Mathf.Clamp(GetMeter(meter) + value, 0, meterMax);
        metersTime[(int)meter] = Utilities.getCurrentTimeStamp();
        SaveToPlayerPrefs();
    }

    private float getMeterDecreaseSpeed(MeterType meter)
    {
        SettingsModule settings = Manager.Get<ModelManager>().settingsModel;
        switch (meter)
        {
            case MeterType.Food: return settings.GetMeterDecreaseSpeedFood();
            case MeterType.Dirt: return settings.GetMeterDecreaseSpeedBath();
            default: return settings.GetMeterDecreaseSpeedFun();
        }
    }
    #endregion

    #region clothes
    /// <summary>
    /// -1 clears the slot.
    /// </summary>
    public void ClothesValue(ClothesCategories category, int value)
    {
        currentClothes.SetValue(category, value);
        SaveToPlayerPrefs();
    }

    public void incWatchedAdsClothes(ClothesCategories category)
    {
        watchedAdsClothes[(int)category]++;
        SaveToPlayerPrefs();
    }

    public void UnlockItem(int itemId)
    {
        if (unlockedItems.Contains(itemId))
            return;
        unlockedItems.Add(itemId);
        SaveToPlayerPrefs();
    }
    #endregion

    #region rooms
    public int GetRoomLevel(RoomsEnum room)
    {
        RoomLevel roomLevel = roomsLevels.Find(r => r.room == room);
        return roomLevel == null ? 0 : roomLevel.level;
    }

    public void SetRoomLevel(int level, RoomsEnum room)
    {
        RoomLevel roomLevel = roomsLevels.Find(r => r.room == room);
        if (roomLevel == null)
            roomsLevels.Add(new RoomLevel(room, level));
        else
            roomLevel.level = level;
        SaveToPlayerPrefs();
    }

    /// <summary>
    /// Counts one watched ad for the room; once they reach the upgrade cost the room gets the level,
    /// the count starts again and the answer is true.
    /// </summary>
    public bool UpgradeRoom(int level, RoomsEnum room)
    {
        watchedAdsRooms[(int)room]++;
        if (watchedAdsRooms[(int)room] < Manager.Get<ModelManager>().settingsModel.GetRoomUpgradeAdsCost())
        {
            SaveToPlayerPrefs();
            return false;
        }
        watchedAdsRooms[(int)room] = 0;
        SetRoomLevel(level, room);
        return true;
    }
    #endregion
}
