/// <summary>
/// Room kinds; RoomManager finds a room by matching its roomType.
/// </summary>
public enum RoomsEnum
{
    Kitchen,
    Bathroom,
    Playroom,
    Closet
}
