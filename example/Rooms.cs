using System.Collections.Generic;
using UnityEngine;
using static Kit;

/// <summary>RoomManager and the four rooms around the camera.</summary>
static class Rooms
{
    public static void Build(Camera camera)
    {
        var manager = Add<RoomManager>("RoomManager", null);
        manager.cameraToRotate = camera;
    }
}
