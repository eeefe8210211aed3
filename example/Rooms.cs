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
        manager.normalFieldOfView = 60;
        manager.shaderToAnimate = "Rooms/Glow";
        manager.animatableShadersNames = new List<string> { "Rooms/Furniture" };
        manager.glowMask = new Texture { name = "GlowMask" };
        manager.glowTime = 1;
        manager.timeBetweeenObjectsGlowAnim = 0.3f;

        var furniture = new Material(Shader.Find("Rooms/Furniture")) { name = "Furniture" };
        var gift = Prefab("GiftBox", typeof(Rigidbody), typeof(Animator), typeof(BoxCollider));
        manager.rooms = new List<Room>
        {
            Room(RoomsEnum.Kitchen, 0, Kitchen.MenuPrefab(), furniture, gift, "Fridge", "Table", "Stove"),
            Room(RoomsEnum.Bathroom, 90, Bathroom.MenuPrefab(), furniture, gift, "Bathtub", "Sink", "Towels"),
            Room(RoomsEnum.Playroom, 180, Playroom.MenuPrefab(), furniture, gift, "ToyBox", "Rug", "Slide"),
            Room(RoomsEnum.Closet, 270, Closet.MenuPrefab(), furniture, gift, "Wardrobe", "Shelf"),
        };

        // The playroom's toys, left of the pet as the camera sees them; a tap plays their action and pushes the ball.
        var teddy = Make("Teddy", manager.rooms[2].transform, typeof(Animator), typeof(BoxCollider));
        teddy.transform.localPosition = new Vector3(-1.4f, 0.3f, 1.2f);
        teddy.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        var ball = Make("Ball", manager.rooms[2].transform, typeof(Animator), typeof(SphereCollider), typeof(Rigidbody), typeof(ForceObject));
        ball.transform.localPosition = new Vector3(-1, 0.25f, 0.3f);
        ball.GetComponent<SphereCollider>().radius = 0.25f;
        ball.GetComponent<ForceObject>().forceToAdd = new Vector3(-50, 100, 0);
        ball.GetComponent<ForceObject>().isGlobal = true;
        manager.clicableElements = new List<string> { "Teddy", "Ball" };
    }

    /// <summary>
    /// A room 4 units from the camera, turned to the camera's angle that faces it, with a floor, a
    /// gift box place, and one more piece of furniture (hidden until its level) at each level.
    /// </summary>
    static Room Room(RoomsEnum type, float angle, GameObject menu, Material material, GameObject gift, params string[] pieces)
    {
        var room = Add<Room>(type + "Room", null);
        room.transform.rotation = Quaternion.Euler(0, angle, 0);
        room.transform.position = room.transform.rotation * new Vector3(0, 0, 4);
        room.roomType = type;
        room.uiPrefab = menu;

        var floor = Add<BoxCollider>(type + "Floor", room.transform);
        floor.size = new Vector3(4, 0.2f, 4);
        floor.center = new Vector3(0, -0.1f, 0);

        room.packagePlace = Make(type + "PackagePlace", room.transform, typeof(PackageSpawner));
        // Beyond the circle the pet sweeps as the camera turns, so the box stays where it fell.
        room.packagePlace.transform.localPosition = new Vector3(1, 0.5f, 0.5f);
        room.packagePlace.GetComponent<PackageSpawner>().packageToSpawn = gift;

        room.levelObjects = new List<ListOfRoomObjects>();
        var objects = new List<GameObject>();
        for (int i = 0; i < pieces.Length; i++)
        {
            var piece = Make(pieces[i], room.transform, typeof(MeshRenderer));
            piece.transform.localPosition = new Vector3(i * 1.5f - 1.5f, 0.5f, 1);
            piece.GetComponent<MeshRenderer>().sharedMaterial = material;
            piece.SetActive(false);
            objects.Add(piece);
            room.levelObjects.Add(new ListOfRoomObjects { roomObjects = new List<GameObject>(objects) });
        }
        return room;
    }
}
