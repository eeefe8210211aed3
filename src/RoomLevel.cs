/// <summary>
/// Pairs a room with a level; the empty constructor keeps the field defaults.
/// </summary>
public class RoomLevel
{
    public RoomsEnum room;
    public int level;

    public RoomLevel()
    {
    }

    public RoomLevel(RoomsEnum room, int level)
    {
        this.room = room;
        this.level = level;
    }
}
