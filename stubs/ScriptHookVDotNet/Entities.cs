// Stand-in for the game's script host API: entities, blips, models, the player and the game.
using System.Collections.Generic;
using System.Drawing;
using GTA.Math;

namespace GTA
{
    public struct Model
    {
        public Model(int hash) { Hash = hash; }

        public int Hash { get; }

        public static implicit operator Model(int hash) => new Model(hash);

        public static implicit operator Model(Native.VehicleHash hash) => new Model((int)hash);
    }

    public abstract class Entity
    {
        internal bool exists = true;
        internal bool missionEntity;
        internal Blip blip;

        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        public Model Model { get; internal set; }

        public int Health { get; set; } = 1000;

        public bool IsAlive => Health > 0;

        public bool IsPersistent { get; set; }

        public Blip CurrentBlip => blip != null && blip.exists ? blip : new Blip(this, false);

        public bool Exists() => exists;

        public Blip AddBlip()
        {
            blip = new Blip(this, true);
            StandIn.World.Print("blip added to " + StandIn.World.Name(this));
            return blip;
        }

        public void MarkAsNoLongerNeeded()
        {
            IsPersistent = false;
            missionEntity = false;
        }

        /// <summary>+Y is forward along the heading (Rotation.Z, degrees), +X to the right.</summary>
        public Vector3 GetOffsetInWorldCoords(Vector3 offset)
        {
            double h = Rotation.Z * System.Math.PI / 180;
            float x = (float)(offset.X * System.Math.Cos(h) - offset.Y * System.Math.Sin(h));
            float y = (float)(offset.X * System.Math.Sin(h) + offset.Y * System.Math.Cos(h));
            return Position + new Vector3(x, y, offset.Z);
        }
    }

    public sealed class Ped : Entity
    {
        internal Vehicle vehicle;

        public Vehicle CurrentVehicle => vehicle;

        public bool IsSittingInVehicle() => vehicle != null;
    }

    public sealed class Vehicle : Entity
    {
        internal int number;
        internal readonly Dictionary<VehicleMod, int> mods = new Dictionary<VehicleMod, int>();
        internal readonly HashSet<VehicleToggleMod> toggleMods = new HashSet<VehicleToggleMod>();
        internal readonly HashSet<VehicleNeonLight> neons = new HashSet<VehicleNeonLight>();
        internal readonly HashSet<VehicleDoor> brokenDoors = new HashSet<VehicleDoor>();
        internal readonly HashSet<VehicleDoor> openDoors = new HashSet<VehicleDoor>();
        internal readonly HashSet<int> burstTires = new HashSet<int>();
        internal readonly HashSet<int> smashedWindows = new HashSet<int>();
        internal readonly List<string> bones = new List<string> { "windscreen", "windscreen_r" };
        internal string plate = "";
        internal int plateIndex;
        internal int modKit = -1;
        internal float paintWear;
        internal bool alarm, engine, frontBumperOff, rearBumperOff;

        public float Speed { get; set; }

        public bool IsStopped => Speed == 0;

        public float EngineHealth { get; set; } = 1000;

        public float BodyHealth { get; set; } = 1000;

        public VehicleColor PrimaryColor { get; set; }

        public VehicleColor SecondaryColor { get; set; }

        public VehicleColor PearlescentColor { get; set; }

        public VehicleColor DashboardColor { get; set; }

        public VehicleColor TrimColor { get; set; }

        public int ColorCombination { get; set; } = -1;

        public Color TireSmokeColor { get; set; } = Color.White;

        public Color NeonLightsColor { get; set; } = Color.White;

        public VehicleWindowTint WindowTint { get; set; }

        public VehicleLockStatus LockStatus { get; set; } = VehicleLockStatus.Unlocked;

        public bool HasAlarm { get => alarm; set => alarm = value; }

        public bool AlarmActive => alarm;

        public bool EngineRunning => engine;

        public bool LightsOn { get; set; }

        public bool LeftHeadLightBroken { get; set; }

        public bool RightHeadLightBroken { get; set; }

        public bool IsFrontBumperBrokenOff => frontBumperOff;

        public bool IsRearBumperBrokenOff => rearBumperOff;

        public float DirtLevel { get; set; }

        public float FuelLevel { get; set; } = 65;

        public bool IsStolen { get; set; }

        public bool IsDriveable { get; set; } = true;

        public int GetMod(VehicleMod mod) => mods.TryGetValue(mod, out int index) ? index : -1;

        /// <summary>
        /// The variations argument is ignored, and the index is stored even when no mod kit has
        /// been installed, which the game needs before a mod takes effect.
        /// </summary>
        public void SetMod(VehicleMod mod, int modIndex, bool variations) => mods[mod] = modIndex;

        public bool IsToggleModOn(VehicleToggleMod mod) => toggleMods.Contains(mod);

        public void ToggleMod(VehicleToggleMod mod, bool on) => Toggle(toggleMods, mod, on);

        public bool IsNeonLightsOn(VehicleNeonLight light) => neons.Contains(light);

        public void SetNeonLightsOn(VehicleNeonLight light, bool on) => Toggle(neons, light, on);

        public bool IsDoorBroken(VehicleDoor door) => brokenDoors.Contains(door);

        public void BreakDoor(VehicleDoor door) => brokenDoors.Add(door);

        public bool IsDoorOpen(VehicleDoor door) => openDoors.Contains(door);

        /// <summary>
        /// The loose and instantly arguments are ignored; the door is only recorded as open.
        /// </summary>
        public void OpenDoor(VehicleDoor door, bool loose, bool instantly) => openDoors.Add(door);

        public bool IsTireBurst(int wheel) => burstTires.Contains(wheel);

        public void BurstTire(int wheel) => burstTires.Add(wheel);

        public void SmashWindow(VehicleWindow window) => smashedWindows.Add((int)window);

        public void InstallModKit() => modKit = 0;

        static void Toggle<T>(HashSet<T> set, T item, bool on)
        {
            if (on) set.Add(item); else set.Remove(item);
        }
    }

    public sealed class Blip
    {
        internal readonly Entity owner;
        internal bool exists;
        BlipColor color;
        BlipSprite sprite;
        string name;
        bool flashing;
        float scale = 1;

        internal Blip(Entity owner, bool exists) { this.owner = owner; this.exists = exists; }

        public BlipColor Color { get => exists ? color : 0; set { if (exists) color = value; } }

        public BlipSprite Sprite { get => exists ? sprite : 0; set { if (exists) sprite = value; } }

        public string Name
        {
            get => exists ? name : null;
            set
            {
                if (!exists) return;
                name = value;
                StandIn.World.Print($"blip on {StandIn.World.Name(owner)} named \"{value}\", {color}");
            }
        }

        public bool IsFlashing { get => exists && flashing; set { if (exists) flashing = value; } }

        public float Scale { get => exists ? scale : 0; set { if (exists) scale = value; } }

        public bool Exists() => exists;

        public void Remove()
        {
            if (!exists) return;
            exists = false;
            StandIn.World.Print("blip removed from " + StandIn.World.Name(owner));
        }
    }

    public sealed class Player
    {
        public Ped Character => StandIn.World.Player;
    }

    public static class Game
    {
        public static Player Player { get; } = new Player();

        public static int GameTime => StandIn.World.GameTime;

        /// <summary>
        /// These two are fixed at false, so a fade never shows here, while the library reads the
        /// game's fade state.
        /// </summary>
        public static bool IsScreenFadingIn => false;

        public static bool IsScreenFadingOut => false;
    }

    public sealed class RaycastResult
    {
        internal RaycastResult(Entity hit) { HitEntity = hit; }

        public Entity HitEntity { get; }
    }

    public static class World
    {
        /// <summary>Hits the vehicle nearest to <paramref name="from"/> lying within 2.5 units of the segment.</summary>
        public static RaycastResult Raycast(Vector3 from, Vector3 to, IntersectOptions options)
        {
            // The options argument is ignored and only vehicles, taken as points, can be hit,
            // whereas the game's ray meets map geometry, peds and objects and stops at the first
            // surface.
            Vehicle hit = null;
            Vector3 segment = to - from;
            float length2 = segment.X * segment.X + segment.Y * segment.Y + segment.Z * segment.Z;
            foreach (var vehicle in StandIn.World.Vehicles)
            {
                Vector3 p = vehicle.Position - from;
                // t clamps the projection onto the segment. From (0,0,0) to (10,0,0), a vehicle at
                // (12,1,0) gives t 1 and a distance of about 2.24, so it is hit.
                float t = length2 == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, (p.X * segment.X + p.Y * segment.Y + p.Z * segment.Z) / length2));
                if ((from + segment * t).DistanceTo(vehicle.Position) <= 2.5f
                    && (hit == null || vehicle.Position.DistanceTo(from) < hit.Position.DistanceTo(from)))
                    hit = vehicle;
            }
            return new RaycastResult(hit);
        }

        public static Vehicle GetClosestVehicle(Vector3 position, float radius)
        {
            Vehicle closest = null;
            foreach (var vehicle in StandIn.World.Vehicles)
                if (vehicle.Position.DistanceTo(position) <= radius
                    && (closest == null || vehicle.Position.DistanceTo(position) < closest.Position.DistanceTo(position)))
                    closest = vehicle;
            return closest;
        }

        public static Vehicle[] GetAllVehicles(Model model) =>
            StandIn.World.Vehicles.FindAll(vehicle => vehicle.Model.Hash == model.Hash).ToArray();

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
        {
            // The model is neither checked nor requested first, so a vehicle always comes back,
            // where the library loads the model and can return null when that fails.
            var vehicle = StandIn.World.Add((uint)model.Hash, position, heading);
            StandIn.World.Print($"{StandIn.World.Name(vehicle)} spawned: {StandIn.World.ModelName((uint)model.Hash)} at {position}");
            return vehicle;
        }
    }

    public static class UI
    {
        public static void ShowSubtitle(string message) => StandIn.World.Show("subtitle", "subtitle: " + message);

        /// <summary>
        /// No projection is done: the world X and Y are truncated to pixels whatever the camera
        /// shows, unlike the game.
        /// </summary>
        public static Point WorldToScreen(Vector3 position) => new Point((int)position.X, (int)position.Y);

        public static void DrawTexture(string filename, int index, int level, int time, Point pos, Size size) =>
            StandIn.World.Show("texture:" + filename, $"texture: {filename} at {pos.X},{pos.Y}");
    }
}
