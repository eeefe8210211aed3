using UnityEngine;

/// <summary>
/// Sits on the main menu connector's object.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    public static PetInfo currentPet;

    public RoomMenu roomMenu;

    private bool clickingEnabled = true;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateData()
    {
    }

    public void InitSoundButton()
    {
    }

    public void EnableAll(bool enable)
    {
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
