// Stand-in for the game's script host: a console host. It creates the scripts of SaveMyCar.dll
// as the game's host does, ticks them one frame after each of the player's actions read from
// standard input (one a line), and prints what the game shows. Run it in a game folder
// holding scripts/SaveMyCar/.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GTA;
using GTA.Math;

namespace StandIn
{
    internal static class Host
    {
        static int Main(string[] args)
        {
            Start();
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                try
                {
                    Do(line);
                }
                catch (Exception e)
                {
                    // An exception that wraps another, as reflection does for the call action, is
                    // reported by its inner message. The failing line is skipped and reading goes
                    // on.
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            return 0;
        }

        /// <summary>Loads SaveMyCar.dll from beside the host and creates its scripts.</summary>
        public static void Start() =>
            World.LoadScripts(Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SaveMyCar.dll")));

        /// <summary>Carries out one action of the player, then lets the frames it takes pass.</summary>
        public static void Do(string line)
        {
            string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#"))
                return;
            var state = World.State;
            Ped player = World.Player;
            switch (a[0])
            {
                case "character":
                    uint character = World.Joaat(a[1]);
                    player.Model = unchecked((int)character);
                    state.ModelNames[character] = a[1];
                    break;
                case "vehicle":
                    uint model = World.Joaat(a[1]);
                    state.ModelNames[model] = a[1];
                    if (a.Contains("boat"))
                        state.BoatModels.Add(model);
                    var vehicle = World.Add(model, Point(a, 3), a.Length > 6 && a[6] != "boat" ? Number(a[6]) : 0);
                    vehicle.plate = a[2];
                    World.Print($"vehicle {vehicle.number}: {a[1]} {a[2]}");
                    break;
                case "at":
                    Vector3 to = Point(a, 1);
                    Face(to);
                    player.Position = to;
                    if (player.vehicle != null)
                        player.vehicle.Position = to;
                    Aim(to);
                    break;
                case "look":
                    Vector3 target = Find(a[1]).Position;
                    Face(target);
                    Aim(target);
                    break;
                case "phone":
                    state.PhoneOut = a[1] == "on";
                    break;
                case "press":
                    state.NextPressed.Add(int.Parse(a[1], CultureInfo.InvariantCulture));
                    break;
                case "enter":
                    player.vehicle = Find(a[1]);
                    player.Position = player.vehicle.Position;
                    state.GettingIn = true;
                    break;
                case "leave":
                    if (player.vehicle != null)
                        player.Position = player.vehicle.GetOffsetInWorldCoords(new Vector3(-2, 0, 0));
                    player.vehicle = null;
                    break;
                case "set":
                    object owner = Find(a[1]);
                    MemberInfo member = Member(owner, a[2]);
                    if (member is PropertyInfo property)
                        property.SetValue(owner, Parse(a[3], property.PropertyType));
                    else
                        ((FieldInfo)member).SetValue(owner, Parse(a[3], ((FieldInfo)member).FieldType));
                    break;
                case "call":
                    Vehicle target2 = Find(a[1]);
                    MethodInfo method = typeof(Vehicle).GetMethods().First(m => m.Name == a[2] && m.GetParameters().Length == a.Length - 3);
                    object result = method.Invoke(target2, method.GetParameters().Select((p, i) => Parse(a[3 + i], p.ParameterType)).ToArray());
                    if (method.ReturnType != typeof(void))
                        World.Print($"{a[2]}: {result}");
                    break;
                case "remove":
                    World.Remove(Find(a[1]));
                    World.Print($"vehicle {a[1]} removed");
                    break;
                case "switch":
                    state.Switching = a[1] == "on";
                    break;
                case "cutscene":
                    state.Cutscene = a[1] == "on";
                    break;
                case "wait":
                    // A wait of n ms ticks one frame for each FrameMs step that starts below n. If
                    // FrameMs were 20, wait 50 would tick three frames and wait 0 none. It returns
                    // before the closing tick, as show does, so show lets no frame pass.
                    for (int ms = 0; ms < Number(a[1]); ms += World.FrameMs)
                        World.Tick();
                    return;
                case "show":
                    Show(a.Length > 1 ? a[1] : null);
                    return;
                default:
                    throw new ArgumentException("unknown action " + a[0]);
            }
            // Every other action is followed by exactly one frame, so game time moves only when a
            // line of input arrives, never on its own as in the game.
            World.Tick();
        }

        static Vehicle Find(string number) =>
            World.Vehicles.FirstOrDefault(v => v.number.ToString() == number) ?? throw new ArgumentException("no vehicle " + number);

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static Vector3 Point(string[] a, int at) => new Vector3(Number(a[at]), Number(a[at + 1]), Number(a[at + 2]));

        /// <summary>Turns the player towards the point; heading 0 faces +Y and grows anticlockwise.</summary>
        static void Face(Vector3 point)
        {
            Vector3 d = point - World.Player.Position;
            if (d.X != 0 || d.Y != 0)
                World.Player.Rotation = new Vector3(0, 0, (float)(Math.Atan2(-d.X, d.Y) * 180 / Math.PI));
        }

        /// <summary>Puts the camera at the player's head, along the heading, pitched to the point.</summary>
        static void Aim(Vector3 point)
        {
            World.State.CamPosition = World.Player.Position + new Vector3(0, 0, 0.5f);
            Vector3 d = point - World.State.CamPosition;
            double pitch = Math.Atan2(d.Z, Math.Sqrt(d.X * d.X + d.Y * d.Y)) * 180 / Math.PI;
            World.State.CamRotation = new Vector3((float)pitch, 0, World.Player.Rotation.Z);
        }

        static MemberInfo Member(object owner, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;
            return (MemberInfo)owner.GetType().GetProperty(name, flags) ?? owner.GetType().GetField(name, flags)
                ?? throw new ArgumentException("no member " + name);
        }

        static object Parse(string text, Type type) => TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);

        static void Show(string number)
        {
            Ped p = World.Player;
            if (number == null)
                World.Print($"player {World.ModelName(unchecked((uint)p.Model.Hash))} at {p.Position}, heading {p.Rotation.Z:0}"
                    + (p.vehicle != null ? ", in vehicle " + p.vehicle.number : "") + (World.State.PhoneOut ? ", phone out" : ""));
            foreach (Vehicle v in World.Vehicles.Where(v => number == null || v.number.ToString() == number))
            {
                var blip = v.CurrentBlip;
                World.Print(FormattableString.Invariant(
                    $"vehicle {v.number} {World.ModelName(unchecked((uint)v.Model.Hash))} \"{v.plate}\" plate style {v.plateIndex} at {v.Position}, heading {v.Rotation.Z:0}, speed {v.Speed}, ")
                    + FormattableString.Invariant($"health {v.Health}, engine {v.EngineHealth}, body {v.BodyHealth}, {v.LockStatus}, alarm {(v.alarm ? "on" : "off")}, ")
                    + FormattableString.Invariant($"engine {(v.engine ? "running" : "off")}, dirt {v.DirtLevel}, paint wear {v.paintWear}, fuel {v.FuelLevel}, colours {v.PrimaryColor}/{v.SecondaryColor}/{v.PearlescentColor}, ")
                    + $"mods [{string.Join(" ", v.mods.Where(m => m.Value != -1).Select(m => m.Key + "=" + m.Value))}], "
                    + $"burst tyres [{string.Join(" ", v.burstTires.OrderBy(t => t))}], smashed windows [{string.Join(" ", v.smashedWindows.OrderBy(w => w))}], "
                    + (v.bones.Contains("windscreen") ? "" : "windscreen out, ")
                    + (v.IsStolen ? "stolen, " : "") + (v.IsPersistent ? "persistent, " : "")
                    + (blip.Exists() ? $"blip \"{blip.Name}\" {blip.Color}" : "no blip"));
            }
        }
    }
}
