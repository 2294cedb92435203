using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// One screen of the world: a backdrop at a place in its zone, the floor lines things stand on,
    /// the walk limits and exits, and the objects in it. While the room runs (Start to Stop) it and
    /// its objects are in the game's scene, which updates and draws them.
    /// </summary>
    public class Room : Pix2DLocatableObject
    {
        /// <summary>
        /// The game's scene, which the room's objects join while the room runs.
        /// </summary>
        protected PixScene2D scene;

        /// <summary>
        /// The objects added to the room, in the order they were added.
        /// </summary>
        protected List<RoomObject> roomObjects = new List<RoomObject>();

        private PixImage backdrop;
        private Rectangle backdropSource;
        private bool leftExit, rightExit;
        private bool started;

        /// <summary>
        /// Gets the width of a room: one step of the zone grid across.
        /// </summary>
        public static float RoomWidth => 128 * PixGame.PixelScale;

        /// <summary>
        /// Gets the height of a room: one step of the zone grid down.
        /// </summary>
        public static float RoomHeight => 48 * PixGame.PixelScale;

        /// <summary>
        /// Gets the name of the zone the room is in.
        /// </summary>
        public string Zone { get; private set; }

        /// <summary>
        /// Gets the world X of the room's left edge.
        /// </summary>
        public float StartX => X;

        /// <summary>
        /// Gets the world Y of the room's top.
        /// </summary>
        public float StartY => Y;

        /// <summary>
        /// Gets the world X of the room's right edge.
        /// </summary>
        public float EndX => X + RoomWidth;

        /// <summary>
        /// Gets the world Y of the room's bottom.
        /// </summary>
        public float EndY => Y + RoomHeight;

        /// <summary>
        /// Gets or sets how far above the bottom the front floor line lies.
        /// </summary>
        public float FloorFrontOffset { get; set; } = 2 * PixGame.PixelScale;

        /// <summary>
        /// Gets or sets how far above the bottom the middle floor line, where actors walk, lies.
        /// </summary>
        public float FloorMidOffset { get; set; } = 3 * PixGame.PixelScale;

        /// <summary>
        /// Gets or sets how far above the bottom the back floor line lies.
        /// </summary>
        public float FloorBackOffset { get; set; } = 4 * PixGame.PixelScale;

        /// <summary>
        /// Gets the world Y of the front floor line.
        /// </summary>
        public float FloorFront => EndY - FloorFrontOffset;

        /// <summary>
        /// Gets the world Y of the middle floor line.
        /// </summary>
        public float FloorMid => EndY - FloorMidOffset;

        /// <summary>
        /// Gets the world Y of the back floor line.
        /// </summary>
        public float FloorBack => EndY - FloorBackOffset;

        /// <summary>
        /// Gets or sets the leftmost X an actor may walk to.
        /// </summary>
        public float StartMoveX { get; set; }

        /// <summary>
        /// Gets or sets the rightmost X an actor's right edge may walk to.
        /// </summary>
        public float EndMoveX { get; set; }

        /// <summary>
        /// Gets or sets how far the camera is shifted down from the room's top.
        /// </summary>
        public float CameraYOffset { get; set; }

        /// <summary>
        /// Gets the doors of the room, in the order they were added.
        /// </summary>
        public List<Door> Doors { get; } = new List<Door>();

        /// <summary>
        /// Gets the leftmost door of the room, or null.
        /// </summary>
        public Door LeftDoor
        {
            get
            {
                Door leftDoor = null;
                foreach (Door door in Doors)
                {
                    if (leftDoor == null || door.X < leftDoor.X)
                    {
                        leftDoor = door;
                    }
                }
                return leftDoor;
            }
        }

        /// <summary>
        /// Gets how bright the room is, from 0 to 1.
        /// </summary>
        public virtual float LightLevel => 1;

        /// <summary>
        /// Gets the colour lit objects are tinted with.
        /// </summary>
        public PixColor LightColor => PixColor.White * LightLevel;

        /// <summary>
        /// Gets whether the player may walk out of the left edge into the next room.
        /// </summary>
        public virtual bool HasLeftExit => leftExit;

        /// <summary>
        /// Gets whether the player may walk out of the right edge into the next room.
        /// </summary>
        public virtual bool HasRightExit => rightExit;

        /// <summary>
        /// Initialize a room of a zone with its top left at a world position.
        /// </summary>
        /// <param name="zone">The name of the zone the room is in</param>
        /// <param name="startX">The world X of the left edge</param>
        /// <param name="startY">The world Y of the top</param>
        /// <param name="backdropName">The image drawn behind everything in the room</param>
        public Room(string zone, float startX, float startY, string backdropName)
        {
            Zone = zone;
            X = startX;
            Y = startY;
            StartMoveX = startX;
            EndMoveX = startX + RoomWidth;
            backdrop = PixGame.Instance.GetImage(backdropName);
            backdropSource = new Rectangle(0, 0, backdrop.Width, backdrop.Height);
            scene = AdventureGameState.Instance.Scene;
        }

        /// <summary>
        /// Lets the player walk out of the left edge.
        /// </summary>
        public void AddLeftExit()
        {
            leftExit = true;
        }

        /// <summary>
        /// Lets the player walk out of the right edge.
        /// </summary>
        public void AddRightExit()
        {
            rightExit = true;
        }

        /// <summary>
        /// Whether a thrown object at height y may pass the left edge: when a room of the zone lies
        /// there.
        /// </summary>
        public virtual bool HasObjectLeft(float y)
        {
            return AdventureGameState.Instance.GetContainingRoom(Zone, StartX - 1, y) != null;
        }

        /// <summary>
        /// Whether a thrown object at height y may pass the right edge.
        /// </summary>
        public virtual bool HasObjectRight(float y)
        {
            return AdventureGameState.Instance.GetContainingRoom(Zone, EndX + 1, y) != null;
        }

        /// <summary>
        /// Gets the room of the zone next to the left edge, or null.
        /// </summary>
        public Room GetRoomToLeft()
        {
            return AdventureGameState.Instance.GetContainingRoom(Zone, StartX - 1, FloorMid - 1);
        }

        /// <summary>
        /// Gets the room of the zone next to the right edge, or null.
        /// </summary>
        public Room GetRoomToRight()
        {
            return AdventureGameState.Instance.GetContainingRoom(Zone, EndX + 1, FloorMid - 1);
        }

        /// <summary>
        /// Adds an object where it stands.
        /// </summary>
        public void AddObject(RoomObject roomObject)
        {
            AddObject(roomObject, true);
        }

        /// <summary>
        /// Adds an object standing on a floor line.
        /// </summary>
        public void AddObject(RoomObject roomObject, float floorY)
        {
            roomObject.Y = floorY - roomObject.Height;
            AddObject(roomObject, true);
        }

        /// <summary>
        /// Adds an object xOffset from the room's left edge, standing on a floor line.
        /// </summary>
        public void AddObject(RoomObject roomObject, float xOffset, float floorY)
        {
            roomObject.X = StartX + xOffset;
            AddObject(roomObject, floorY);
        }

        /// <summary>
        /// Adds an object to the room, and with addToScene to the scene too while the room runs.
        /// </summary>
        public virtual void AddObject(RoomObject roomObject, bool addToScene)
        {
            roomObjects.Add(roomObject);
            roomObject.Room = this;
            if (roomObject is Door)
            {
                Doors.Add((Door)roomObject);
            }
            roomObject.AddedToRoom();
            if (addToScene && started)
            {
                scene.AddObject(roomObject);
            }
        }

        /// <summary>
        /// Takes an object out of the room and out of the scene.
        /// </summary>
        public void RemoveObject(RoomObject roomObject)
        {
            roomObjects.Remove(roomObject);
            scene.RemoveObject(roomObject);
        }

        /// <summary>
        /// Puts an item in a container of the room, whether or not the container would take it.
        /// </summary>
        public virtual void AddItemToContainer(InventoryItem item, ItemContainer container)
        {
            container.AddItem(item, true);
        }

        /// <summary>
        /// Runs the room: it and its objects join the scene.
        /// </summary>
        public virtual void Start()
        {
            started = true;
            scene.AddObject(this);
            foreach (RoomObject roomObject in roomObjects.ToArray())
            {
                scene.AddObject(roomObject);
            }
        }

        /// <summary>
        /// Stops the room: it and its objects leave the scene.
        /// </summary>
        public virtual void Stop()
        {
            started = false;
            scene.RemoveObject(this);
            foreach (RoomObject roomObject in roomObjects.ToArray())
            {
                scene.RemoveObject(roomObject);
            }
        }

        /// <summary>
        /// Draws the backdrop behind the room's objects, in the room's light.
        /// </summary>
        public override void Draw()
        {
            scene.DrawImage(backdrop, StartX, StartY, 0.99f, ref backdropSource, LightColor);
        }
    }
}
