// Stand-in for the game's script host: the world it keeps, what it shows the player, and the
// host's part of loading and ticking scripts. The console host and the tests drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GTA;
using GTA.Math;

namespace StandIn
{
    internal sealed class WorldState
    {
        public int GameTime, Frame, PhoneCursor, CrosshairFrame = -1, HudComponentFrame = -1, NextNumber = 1;
        public readonly List<Vehicle> Vehicles = new List<Vehicle>();
        public readonly Ped Player = new Ped { Model = unchecked((int)World.Joaat("PLAYER_ZERO")) };
        public readonly List<Script> Scripts = new List<Script>();
        public readonly HashSet<uint> LoadedModels = new HashSet<uint>(), BoatModels = new HashSet<uint>();
        public readonly Dictionary<uint, string> ModelNames = new Dictionary<uint, string> { [World.Joaat("PLAYER_ZERO")] = "PLAYER_ZERO" };
        public readonly Dictionary<string, KeyValuePair<string, int>> Shown = new Dictionary<string, KeyValuePair<string, int>>();
        public HashSet<int> Pressed = new HashSet<int>(), NextPressed = new HashSet<int>();
        public bool PhoneOut, GettingIn, Switching, Cutscene;
        public Vector3 CamPosition, CamRotation;
        public string Text = "", Title, Subject;
    }

    internal static class World
    {
        public const int FrameMs = 100;

        public static WorldState State = new WorldState();

        public static TextWriter Out = Console.Out;

        public static int GameTime { get => State.GameTime; set => State.GameTime = value; }

        public static List<Vehicle> Vehicles => State.Vehicles;

        public static Ped Player => State.Player;

        public static void Reset() => State = new WorldState();

        /// <summary>Creates each script class of the assembly, as the game's host does with the dlls it loads.</summary>
        public static void LoadScripts(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => typeof(Script).IsAssignableFrom(t) && !t.IsAbstract))
                State.Scripts.Add((Script)Activator.CreateInstance(type));
        }

        /// <summary>One frame: game time moves on, the controls pressed take effect, every script ticks.</summary>
        public static void Tick()
        {
            State.Frame++;
            State.GameTime += FrameMs;
            State.Pressed = State.NextPressed;
            State.NextPressed = new HashSet<int>();
            foreach (Script script in State.Scripts.ToList())
                script.RaiseTick();
            State.GettingIn = false;
        }

        public static Vehicle Add(uint model, Vector3 position, float heading)
        {
            var vehicle = new Vehicle { Model = unchecked((int)model), Position = position, Rotation = new Vector3(0, 0, heading) };
            vehicle.number = State.NextNumber++;
            State.Vehicles.Add(vehicle);
            return vehicle;
        }

        public static void Remove(Vehicle vehicle)
        {
            vehicle.exists = false;
            State.Vehicles.Remove(vehicle);
            if (State.Player.vehicle == vehicle)
                State.Player.vehicle = null;
        }

        public static void Print(string line) => Out.WriteLine(line);

        /// <summary>Prints what the game shows every frame only when it changes or comes back.</summary>
        public static void Show(string kind, string line)
        {
            bool same = State.Shown.TryGetValue(kind, out var last) && last.Key == line && last.Value >= State.Frame - 1;
            State.Shown[kind] = new KeyValuePair<string, int>(line, State.Frame);
            if (!same)
                Print(line);
        }

        public static string Name(Entity entity) => entity is Vehicle vehicle ? "vehicle " + vehicle.number : "player";

        public static string ModelName(uint model) => State.ModelNames.TryGetValue(model, out string name) ? name : "0x" + model.ToString("X8");

        /// <summary>The game's GET_HASH_KEY: Jenkins' one-at-a-time hash of the lower-cased text.</summary>
        public static uint Joaat(string text)
        {
            uint h = 0;
            foreach (char c in text.ToLowerInvariant())
            {
                h += c;
                h += h << 10;
                h ^= h >> 6;
            }
            h += h << 3;
            h ^= h >> 11;
            h += h << 15;
            return h;
        }
    }
}
