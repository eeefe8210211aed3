using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the main menu connector's object.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    public static PetInfo currentPet;

    public RoomMenu roomMenu;

    public ProgressBar foodBar;
    public ProgressBar bathBar;
    public ProgressBar funBar;
    public Button petNameButton;
    public Text petNameText;
    public Button soundButton;
    public Button kitchenButton;
    public Button bathroomButton;
    public Button playroomButton;
    public Button closetButton;
    public Button upgradeButton;
    public Button socialButton;
    public CliclableReward rewardPopup;

    private bool clickingEnabled = true;
    // Meters fall over time, so they are shown again every second while the menu is up.
    private float timeToUpdate = 1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitSoundButton();
        soundButton.onClick.AddListener(() =>
        {
            Manager.Get<SoundsManager>().soundEnabled = !Manager.Get<SoundsManager>().soundEnabled;
            InitSoundButton();
        });
        petNameButton.onClick.AddListener(() =>
        {
            Manager.Get<StateMachineManager>().PushState<NamingPopupState>(new NameKeeper(DataManager.Instance.playerData.petName));
        });
        kitchenButton.onClick.AddListener(() => RoomManager.instance.GoToRoom(RoomsEnum.Kitchen));
        bathroomButton.onClick.AddListener(() => RoomManager.instance.GoToRoom(RoomsEnum.Bathroom));
        playroomButton.onClick.AddListener(() => RoomManager.instance.GoToRoom(RoomsEnum.Playroom));
        closetButton.onClick.AddListener(() => RoomManager.instance.GoToRoom(RoomsEnum.Closet));
        upgradeButton.onClick.AddListener(() =>
        {
            (Manager.Get<StateMachineManager>().currentState as MainMenuState).TryToShowAd("room_upgrade");
            RoomManager.instance.getCurrentRoom().upgradeRoom();
            UpdateData();
        });
        socialButton.onClick.AddListener(() => Manager.Get<StateMachineManager>().PushState<SocialState>());
    }

    void Update()
    {
        timeToUpdate -= Time.deltaTime;
        if (timeToUpdate <= 0)
        {
            timeToUpdate = 1;
            UpdateData();
        }
        // As SocialConnector does on its screen, taps on the room are taken while the menu is on top.
        if (clickingEnabled && Input.GetMouseButtonDown(0) && Manager.Get<StateMachineManager>().currentState is MainMenuState)
        {
            Ray ray = RoomManager.instance.cameraToRotate.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if (Physics.Raycast(ray, out rayHit))
            {
                CheckHitable(rayHit.collider.gameObject);
            }
        }
    }

    private void CheckHitable(GameObject hitted)
    {
        PackageSpawner spawner = RoomManager.instance.getCurrentRoom().packagePlace.GetComponent<PackageSpawner>();
        if (hitted == spawner.packageInstance)
        {
            if (!PackageSpawner.isAnimating)
                spawner.AnimateOpen();
        }
        else if (hitted == currentPet.gameObject)
        {
            currentPet.PetThePet();
            DataManager.Instance.AddToMeter(Manager.Get<ModelManager>().settingsModel.GetHappinessFromPetting(), MeterType.Fun);
            UpdateData();
        }
        else if (RoomManager.instance.clicableElements.Contains(hitted.name))
        {
            hitted.GetComponent<Animator>().SetTrigger("Action");
            if (hitted.GetComponent<ForceObject>() != null)
                hitted.GetComponent<ForceObject>().TouchIt();
            if (Random.value < Manager.Get<ModelManager>().settingsModel.GetItemProbabilityFromClick())
            {
                // A random item of those the player cannot use yet, if any is left.
                var lockedItems = SharedItemsCollection.Instance.allSharedItems.FindAll(item => !DataManager.Instance.canUseItem(item.uniqueID));
                if (lockedItems.Count > 0)
                    GiveItem(lockedItems[Random.Range(0, lockedItems.Count)].uniqueID);
            }
        }
    }

    private void GiveItem(int itemId)
    {
        DataManager.Instance.playerData.UnlockItem(itemId);
        ShowReward().InitWithItem(itemId, null);
    }

    private CliclableReward ShowReward()
    {
        CliclableReward reward = Instantiate(rewardPopup);
        reward.transform.SetParent(transform, false);
        return reward;
    }

    /// <summary>
    /// Shows the meters, the pet's name and the upgrade button. The buttons are pressable while no
    /// state is on top of the menu (FreezeState made them unpressable).
    /// </summary>
    public void UpdateData()
    {
        setMeter(foodBar, MeterType.Food);
        setMeter(bathBar, MeterType.Dirt);
        setMeter(funBar, MeterType.Fun);
        currentPet.SetCleanLevel(DataManager.Instance.playerData.GetMeter(MeterType.Dirt) / 100f);
        petNameText.text = DataManager.Instance.playerData.petName;
        upgradeButton.gameObject.SetActive(!RoomManager.instance.getCurrentRoom().IsRoomMaximazed());
        EnableAll(Manager.Get<StateMachineManager>().currentState is MainMenuState);
        ShowTutorialHand();
        // The tutorial's reward item is given once, when the menu first shows after the tutorial.
        int tutorialReward = Manager.Get<ModelManager>().settingsModel.GetTutorialReward();
        if (!Tutorial.haveTutorialNotEnded && !DataManager.Instance.playerData.unlockedItems.Contains(tutorialReward))
            GiveItem(tutorialReward);
    }

    /// <summary>
    /// Points the tutorial hand at the room's button for the step, then at the control to use in the room.
    /// </summary>
    private void ShowTutorialHand()
    {
        KitchenMenu kitchenMenu = roomMenu as KitchenMenu;
        PlayroomMenu playroomMenu = roomMenu as PlayroomMenu;
        ClosetMenu closetMenu = roomMenu as ClosetMenu;
        if (Tutorial.IsStepEqual(TutorialSteps.GoToClothes))
            OnTopShow.Instance.ShowTutorialHand(closetButton.gameObject);
        else if (Tutorial.IsStepEqual(TutorialSteps.Dress) && closetMenu != null)
            OnTopShow.Instance.ShowTutorialHand(closetMenu.getFirstElemenet());
        else if (Tutorial.IsStepEqual(TutorialSteps.Feeding))
            OnTopShow.Instance.ShowTutorialHand(kitchenMenu != null ? kitchenMenu.foodSpawnButtons[0].gameObject : kitchenButton.gameObject);
        else if (Tutorial.IsStepEqual(TutorialSteps.Minigame))
            OnTopShow.Instance.ShowTutorialHand(playroomMenu != null ? playroomMenu.musicButton.gameObject : playroomButton.gameObject);
        else
            OnTopShow.Instance.HideHand();
    }

    private void setMeter(ProgressBar bar, MeterType meter)
    {
        float value = DataManager.Instance.playerData.GetMeter(meter);
        bar.GetComponentInChildren<Text>().text = Mathf.RoundToInt(value) + "%";
        bar.setValue(value / 100f);
    }

    public void InitSoundButton()
    {
        // As in SocialConnector: the "icon_on" child shows while sound is enabled.
        soundButton.transform.FindChild("icon_on").gameObject.SetActive(Manager.Get<SoundsManager>().soundEnabled);
        soundButton.transform.FindChild("icon_off").gameObject.SetActive(!Manager.Get<SoundsManager>().soundEnabled);
    }

    public void EnableAll(bool enable)
    {
        foreach (Button button in new[] { petNameButton, soundButton, kitchenButton, bathroomButton, playroomButton, closetButton, upgradeButton, socialButton })
        {
            button.interactable = enable;
        }
    }

    /// <summary>
    /// Whether taps on the room's objects are taken.
    /// </summary>
    public void EnableClicking(bool enable)
    {
        clickingEnabled = enable;
    }

    public void OnConsumableGot(ConsumableType type, int count)
    {
        ShowReward().InitWithConsumable(type, null);
        // As after a thrown food, the room's menu shows the new counts.
        RoomManager.instance.getCurrentRoom().ReinitializeUI();
        UpdateData();
    }
}
