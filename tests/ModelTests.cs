/*
 * Reads tuning defaults through ModelManager, the shared manager, so the class is in the engine
 * collection. A level module subclass adds its own item exceptions setting.
 */
using Common.Managers;
using Common.Model;
using Xunit;

/// <summary>The tuning model: the settings and level modules' defaults through ModelManager.</summary>
[Collection("engine")]
public class ModelTests
{
    /// <summary>The level module with an item exceptions setting of its own.</summary>
    class LevelWithExceptions : LevelModule
    {
        /// <summary>
        /// The module's own defaults are filled in first, then the exceptions key is added to that
        /// same description.
        /// </summary>
        public LevelWithExceptions(string exceptions)
        {
            settings = new ModelDescription();
            FillModelDescription(settings);
            settings.AddDescription(keyLevelItemException(), exceptions);
        }
    }

    [Fact]
    public void ModulesAnswerTheirDefaults()
    {
        var model = Manager.Get<ModelManager>();
        Assert.Equal(60, model.settingsModel.GetFoodPower(2));
        Assert.Equal(120, model.settingsModel.GetChestSpawnTime());
        Assert.Equal(0.138f, model.settingsModel.GetMeterDecreaseSpeedBath());
        Assert.Equal(0.10f, model.settingsModel.GetPushLevel(MeterType.Fun));
        Assert.Equal(13.53022f, model.levelModel.GetLevelEquationA());
        Assert.Equal(100, model.levelModel.GetLevelRoundTo());
        // With no exceptions setting, the getter returns null rather than an empty array.
        Assert.Null(model.levelModel.GetLevelItemException());
    }

    [Fact]
    public void ItemExceptionsAreLevelItemPairsWithoutTheTrailingOddValue()
    {
        var rewards = new LevelWithExceptions("5,12,10,7,3").GetLevelItemException();
        // The values "5,12,10,7,3" pair up as (5, 12) and (10, 7); the unpaired trailing 3 is
        // dropped.
        Assert.Equal(new[] { (5, 12), (10, 7) }, System.Array.ConvertAll(rewards, r => (r.level, r.itemId)));
    }

    [Fact]
    public void NamesAreSplitAtCommas()
    {
        var names = Manager.Get<ModelManager>().settingsModel.GetNames();
        // The default names setting splits at commas into 24 names, and a name may contain a
        // space.
        Assert.Equal(24, names.Count);
        Assert.Contains("Rascal", names);
        Assert.Contains("Teddy Bear", names);
    }
}
