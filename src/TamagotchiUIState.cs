/*
 * The game's UI states derive from this; it adds nothing to UIState.
 */
using Common.Managers.States.UI;

public class TamagotchiUIState<T> : UIState<T> where T : UIConnector
{
}
