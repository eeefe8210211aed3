using Common.Managers;
using Common.Managers.States;

/// <summary>
/// Visits other players' pets, each in random clothes and its own room levels, saving nothing.
/// Ending shows the player's clothes, room levels and room again.
/// </summary>
public class SocialState : TamagotchiUIState<SocialConnector>
{
    public override void StartState(StartParameter startParameter)
    {
        base.StartState(startParameter);
        // The player's own room menu stays hidden while visiting; ending shows it again.
        RoomManager.instance.getCurrentRoom().onRoomLeave();
        // SetUpSoundButton adds a listener, so the one of the last visit is cleared first.
        connector.soundButton.onClick.RemoveAllListeners();
        connector.SetUpSoundButton();
        connector.SetNextButton(ShowNextPet);
        ShowNextPet();
    }

    void ShowNextPet()
    {
        VisitedPet pet = PetServer.NextPet(Manager.Get<ModelManager>().settingsModel.GetNames(), connector.flags.Count,
            new[] { LevelsOf(RoomsEnum.Kitchen), LevelsOf(RoomsEnum.Bathroom), LevelsOf(RoomsEnum.Playroom) });
        connector.nameOfPet.text = pet.name;
        connector.Init(pet.name, pet.language, pet.likes, pet.roomsLevels);
        MainMenu.currentPet.SetClothes(ClothesModel.generateRandomClothes(), false);
    }

    int LevelsOf(RoomsEnum room)
    {
        return RoomManager.instance.rooms.Find(r => r.roomType == room).levelObjects.Count;
    }

    public override void EndState()
    {
        base.EndState();
        MainMenu.currentPet.SetClothes(DataManager.Instance.playerData.currentClothes, false);
        RoomManager.instance.rooms.ForEach(room => room.setLevel(DataManager.Instance.getCurrentRoomLevel(room.roomType), false));
        RoomManager.instance.GoToRoom(DataManager.Instance.playerData.currentRoom);
    }
}
