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
    }

    void Update()
    {
        timeToUpdate -= Time.deltaTime;
        if (timeToUpdate <= 0)
        {
            timeToUpdate = 1;
            UpdateData();
        }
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
        petNameText.text = DataManager.Instance.playerData.petName;
        upgradeButton.gameObject.SetActive(!RoomManager.instance.getCurrentRoom().IsRoomMaximazed());
        EnableAll(Manager.Get<StateMachineManager>().currentState is MainMenuState);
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
        foreach (Button button in new[] { petNameButton, soundButton, kitchenButton, bathroomButton, playroomButton, closetButton, upgradeButton })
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
    }
}
