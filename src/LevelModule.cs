/*
 * Registers defaults for the settings keys named for a level quadratic's coefficients, a rounding
 * value, reward batch values and an item-exception list, and reads them back from settings. The
 * exception list is a comma-separated string of integer pairs. It is parsed into (level, itemId)
 * rewards on the first request and then cached.
 */
using UnityEngine;
using System;
using Common.Managers;
using Common.Model;

public class LevelModule : ModelModule {

    public class LevelReward
    {
        public int level;
        public int itemId;

        public LevelReward(int level, int itemId)
        {
            this.level = level;
            this.itemId = itemId;
        }
    }

	protected string keyLevelEquationA() { return "level.quadraticequation.a"; }
	protected string keyLevelEquationB() { return "level.quadraticequation.b"; }
	protected string keyLevelEquationC() { return "level.quadraticequation.c"; }
	protected string keyLevelRound() { return "level.roundto"; }

	protected string keyLevelRewardBatchSize() { return "level.reward.batchSize"; }
	protected string keyLevelRewardIncrease() { return "level.reward.rewardIncrease"; }
	protected string keyLevelRewardBaseCost() { return "level.reward.baseCost"; }
    protected string keyLevelItemException() { return "level.reward.itemException"; }

    /// <summary>
    /// Stays null while the setting is empty, so each call then parses again and returns null.
    /// </summary>
    private LevelReward[] itemExceptions;

    public override void FillModelDescription(ModelDescription descriptions)
    {
		descriptions.AddDescription(keyLevelEquationA(), 13.53022f);
		descriptions.AddDescription(keyLevelEquationB(), 240.23352f);
		descriptions.AddDescription(keyLevelEquationC(), -151.97803f);
		descriptions.AddDescription(keyLevelRound(), 100);

		descriptions.AddDescription(keyLevelRewardBatchSize(), 10);
		descriptions.AddDescription(keyLevelRewardIncrease(), 2);
		descriptions.AddDescription(keyLevelRewardBaseCost(), 1);

        // An empty default means there are no item exceptions.
        descriptions.AddDescription(keyLevelItemException(), string.Empty);
    }

    public override void OnModelDownloaded()
    {
    }

    public float GetLevelEquationA()
    {
        return settings.GetFloat(keyLevelEquationA());
    }

    public float GetLevelEquationB()
    {
        return settings.GetFloat(keyLevelEquationB());
    }

    public float GetLevelEquationC()
    {
        return settings.GetFloat(keyLevelEquationC());
    }

    public int GetLevelRoundTo()
    {
        return settings.GetInt(keyLevelRound());
    }

	public int GetLevelRewardBatchSize()
	{
		return settings.GetInt(keyLevelRewardBatchSize());
	}

	public int GetLevelRewardIncrease()
	{
		return settings.GetInt(keyLevelRewardIncrease());
	}

	public int GetLevelRewardBaseCost()
	{
		return settings.GetInt(keyLevelRewardBaseCost());
	}

    public LevelReward[] GetLevelItemException()
    {
        if (itemExceptions == null)
        {
            itemExceptions = ParseItemExceptions(settings.GetString(keyLevelItemException()));
        }
        return itemExceptions;
    }

    private LevelReward[] ParseItemExceptions(string informations)
    {
        if (string.IsNullOrEmpty(informations))
        {
            return null;
        }
        // An empty or non-numeric entry, such as in "1,,2", makes int.Parse throw FormatException.
        int[] exceptionsArray = Array.ConvertAll(informations.Split(','), (input) => { return int.Parse(input); });

        int validArraySize = exceptionsArray.Length;
        // An odd count drops the last value. For example, "5,12,8" gives validArraySize 2 and a
        // single reward for level 5 with item 12.
        if (exceptionsArray.Length % 2 != 0)
        {
            validArraySize -= 1;
        }

        LevelReward[] result = new LevelReward[validArraySize/2];
        for (int i = 0; i < validArraySize; i += 2)
        {
            result[i/2] = new LevelReward(exceptionsArray[i], exceptionsArray[i + 1]);
        }

        return result;

    }
}
