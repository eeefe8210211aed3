/// <summary>
/// Steps advance by enum value plus one, so the order here is the tutorial's order.
/// </summary>
public enum TutorialSteps
{
    Naming,
    GoToClothes,
    Dress,
    Feeding,
    Minigame,
    Playing,
    End
}
