/*
 * Drives the main menu. StartState initialises the room, refreshes the MainMenu data and registers
 * spawner and idle invokers. It also shows a crosspromo icon, uncovers the transition screen and
 * checks the rate reminder. UnfreezeState refreshes the data, the sound button and the room menu,
 * then repeats the crosspromo and rate checks without adding invokers again. FreezeState disables
 * the menu's controls.
 */
using UnityEngine;
using Common.Managers;
using Common.Managers.States;

public class MainMenuState : TamagotchiUIState<MainMenuConnector> {

    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
        RoomManager.instance.Init();
        connector.GetComponent<MainMenu>().UpdateData();
        AddInvokers();
        Manager.Get<Common.Crosspromo.CrosspromoManager>().TryToShowIconAt(Manager.Get<CanvasManager>().canvas, this, new Vector2(0, .7f));
        TransitionScreen.Instance.Uncover();
        CheckRateUs();
    }

    public override void UnfreezeState()
    {
        base.UnfreezeState();
        connector.GetComponent<MainMenu>().UpdateData();
        connector.GetComponent<MainMenu>().InitSoundButton();
        connector.GetComponent<MainMenu>().roomMenu.Initialize();
        Manager.Get<Common.Crosspromo.CrosspromoManager>().TryToShowIconAt(Manager.Get<CanvasManager>().canvas, this, new Vector2(0, .7f));
        CheckRateUs();
    }

    private void CheckRateUs(){
        // Total playtime is cast to int before the reminder check, and a true result pushes
        // RateUsState over the menu.
        if (Manager.Get<ModelManager>().timeBasedRateUs.HasToShowRateReminder((int)Manager.Get<TotalPlaytimeManager>().GetTotalPlaytime()))
        {
            Debug.Log("show rate us");
            Manager.Get<StateMachineManager>().PushState<RateUsState>();
        }
    }

    public void AddInvokers() {
        float chestTime = Manager.Get<ModelManager>().settingsModel.GetChestSpawnTime();
        float chestProbability = Manager.Get<ModelManager>().settingsModel.GetChestSpawnProbability();

        // Each StartState queues three invokers: a first-package spawner, a package spawner with
        // the configured time and probability, and an idle invoke given 2.
        GlobalInvoker.Instance.addToInvoke(new FirstPackageSpawnerInvoke(Manager.Get<ModelManager>().settingsModel.GetIChestSpawnFirstChest()));
        GlobalInvoker.Instance.addToInvoke(new PackageSpawnerInvoke(chestTime, chestProbability));
        GlobalInvoker.Instance.addToInvoke(new IdleInvoke(2));
    }

    public override void FreezeState()
    {
        connector.GetComponent<MainMenu>().EnableAll(false);
    }
}
