// Stand-in for the game's script host API: native calls by hash. Names of one native share
// its value, so a named member and a raw (Hash)0x... of the same value do the same thing.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GTA.Math;

namespace GTA.Native
{
    public enum Hash : ulong
    {
        ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME = 0x6C188BE134E074AA,
        _ADD_TEXT_COMPONENT_STRING = 0x6C188BE134E074AA,
        BEGIN_TEXT_COMMAND_THEFEED_POST = 0x202709F4C58A0424,
        SET_NOTIFICATION_TEXT_ENTRY = 0x202709F4C58A0424,
        _SET_NOTIFICATION_TEXT_ENTRY = 0x202709F4C58A0424,
        END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON = 0x531B84E7DA981FB6,
        _SET_NOTIFICATION_MESSAGE_CLAN_TAG_2 = 0x531B84E7DA981FB6,
        END_TEXT_COMMAND_THEFEED_POST_TICKER = 0x2ED7843F8F801023,
        DRAW_NOTIFICATION = 0x2ED7843F8F801023,
        _DRAW_NOTIFICATION = 0x2ED7843F8F801023,
        BEGIN_TEXT_COMMAND_DISPLAY_HELP = 0x8509B634FBE7DA11,
        END_TEXT_COMMAND_DISPLAY_HELP = 0x238FFE5C7B0498A6,
        PLAY_SOUND_FRONTEND = 0x67C540AA08E4A6F5,
        SHOW_HUD_COMPONENT_THIS_FRAME = 0x0B4DF1FA60C0E664,
        GET_ENTITY_BONE_INDEX_BY_NAME = 0xFB71170B7E76ACBA,
        GET_ENTITY_MODEL = 0x9F47B058362C84B5,
        GET_GAMEPLAY_CAM_COORD = 0x14D6F5678D8F1B37,
        GET_GAMEPLAY_CAM_ROT = 0x837765A25378F0BB,
        GET_VEHICLE_ENVEFF_SCALE = 0xA82819CAC9C4C403,
        _GET_VEHICLE_PAINT_FADE = 0xA82819CAC9C4C403,
        SET_VEHICLE_ENVEFF_SCALE = 0x3AFDC536C3D01674,
        GET_VEHICLE_MOD_KIT = 0x6325D1A044AE510D,
        _GET_VEHICLE_MOD_KIT = 0x6325D1A044AE510D,
        SET_VEHICLE_MOD_KIT = 0x1F2AA07F00B3217A,
        GET_VEHICLE_NUMBER_PLATE_TEXT = 0x7CE1CCB9B293020E,
        SET_VEHICLE_NUMBER_PLATE_TEXT = 0x95A88F0B409CDA47,
        GET_VEHICLE_NUMBER_PLATE_TEXT_INDEX = 0xF11BC2DD9A3E7195,
        SET_VEHICLE_NUMBER_PLATE_TEXT_INDEX = 0x9088EB5A43FFB0A1,
        REQUEST_MODEL = 0x963D27A58DF860AC,
        HAS_MODEL_LOADED = 0x98A4EB5D89A0C952,
        IS_CONTROL_JUST_PRESSED = 0x580417101DDB492F,
        IS_CUTSCENE_PLAYING = 0xD3C2E180A40F031E,
        IS_PLAYER_SWITCH_IN_PROGRESS = 0xD9D2CFFF49FAB35F,
        IS_PED_GETTING_INTO_A_VEHICLE = 0xBB062B2B5722478E,
        IS_PED_SITTING_IN_VEHICLE = 0xA808AA1D79230FC2,
        IS_THIS_MODEL_A_BOAT = 0x45A9187928F4B9E3,
        IS_VEHICLE_WINDOW_INTACT = 0x46E571A0E20D01F1,
        SET_ENTITY_AS_MISSION_ENTITY = 0xAD738C3085FE7E11,
        SET_VEHICLE_ALARM = 0xCDE5E70C1DDB954C,
        SET_VEHICLE_DIRT_LEVEL = 0x79D3B596FE44EE8B,
        SET_VEHICLE_ENGINE_ON = 0x2497C4717C8B881E,
        SET_VEHICLE_ON_GROUND_PROPERLY = 0x49733E92263139D1,
    }

    public sealed class InputArgument
    {
        internal readonly object Value;

        InputArgument(object value) { Value = value; }

        public static implicit operator InputArgument(bool value) => new InputArgument(value);
        public static implicit operator InputArgument(int value) => new InputArgument(value);
        public static implicit operator InputArgument(uint value) => new InputArgument(value);
        public static implicit operator InputArgument(float value) => new InputArgument(value);
        public static implicit operator InputArgument(string value) => new InputArgument(value);
        public static implicit operator InputArgument(Entity value) => new InputArgument(value);
        public static implicit operator InputArgument(Blip value) => new InputArgument(value);
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments) => Run(hash, arguments);

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            object result = Run(hash, arguments);
            Type type = typeof(T);
            if (result == null)
                return default(T);
            if (result is T same)
                return same;
            if (type == typeof(int))
                return (T)(object)unchecked((int)Convert.ToInt64(result));
            if (type == typeof(uint))
                return (T)(object)unchecked((uint)Convert.ToInt64(result));
            return (T)Convert.ChangeType(result, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The natives of the table in shared/host.md; any other does nothing and returns the
        /// default, as do PULSE_BLIP and SET_VEHICLE_ON_GROUND_PROPERLY, which change nothing kept here.
        /// </summary>
        static object Run(Hash hash, InputArgument[] arguments)
        {
            var w = StandIn.World.State;
            object Arg(int i) => i < arguments.Length ? arguments[i]?.Value : null;
            Vehicle V() => Arg(0) as Vehicle;
            float F(int i) => Convert.ToSingle(Arg(i), CultureInfo.InvariantCulture);
            int I(int i) => unchecked((int)Convert.ToInt64(Arg(i), CultureInfo.InvariantCulture));
            bool B(int i) => Convert.ToBoolean(Arg(i), CultureInfo.InvariantCulture);

            switch ((ulong)hash)
            {
                case 0x6C188BE134E074AA: w.Text += Arg(0); return null;
                case 0x202709F4C58A0424: case 0x8509B634FBE7DA11: w.Text = ""; w.Title = w.Subject = null; return null;
                case 0x531B84E7DA981FB6: w.Title = (string)Arg(4); w.Subject = (string)Arg(5); return null;
                case 0x2ED7843F8F801023:
                    // The notification is printed, with ~x~ colour codes removed, instead of drawn
                    // in the game's feed.
                    StandIn.World.Print(Regex.Replace($"notification: {w.Title} | {w.Subject} | {w.Text}", "~[a-z]~", ""));
                    return null;
                case 0x238FFE5C7B0498A6: StandIn.World.Show("help", "help: " + w.Text); return null;
                case 0x67C540AA08E4A6F5: StandIn.World.Print($"sound: {Arg(1)} {Arg(2)}"); return null;
                case 0x95C9E72F3D7DEC9B: w.PhoneCursor = I(0); return null;
                // This case and the next only note the frame of the call; nothing on screen is
                // hidden or shown.
                case 0xEA7F0AD7E9BA676F: w.CrosshairFrame = w.Frame; return null;
                case 0x0B4DF1FA60C0E664: w.HudComponentFrame = w.Frame; return null;
                // The index is the name's place in this vehicle's bone list, so windscreen gives 0
                // until it is removed and then -1; the game returns a real bone index.
                case 0xFB71170B7E76ACBA: return V() == null ? -1 : V().bones.IndexOf((string)Arg(1));
                case 0x6D645D59FB5F5AD3: V()?.bones.Remove("windscreen"); return null;
                case 0x9F47B058362C84B5: return Arg(0) is Entity modelled ? (uint)modelled.Model.Hash : 0u;
                case 0xD24D37CC275948CC: return StandIn.World.Joaat((string)Arg(0));
                case 0x14D6F5678D8F1B37: return w.CamPosition;
                case 0x837765A25378F0BB: return w.CamRotation;
                case 0xA82819CAC9C4C403: return V()?.paintWear ?? 0f;
                case 0x3AFDC536C3D01674: if (V() != null) V().paintWear = F(1); return null;
                case 0x6325D1A044AE510D: return V()?.modKit ?? -1;
                case 0x1F2AA07F00B3217A: if (V() != null) V().modKit = I(1); return null;
                case 0x7CE1CCB9B293020E: return V()?.plate;
                case 0x95A88F0B409CDA47: if (V() != null) V().plate = (string)Arg(1); return null;
                case 0xF11BC2DD9A3E7195: return V()?.plateIndex ?? -1;
                case 0x9088EB5A43FFB0A1: if (V() != null) V().plateIndex = I(1); return null;
                // The model counts as loaded at once, so HAS_MODEL_LOADED is true straight after,
                // while the game streams it in over several frames.
                case 0x963D27A58DF860AC: w.LoadedModels.Add(unchecked((uint)I(0))); return null;
                case 0x98A4EB5D89A0C952: return w.LoadedModels.Contains(unchecked((uint)I(0)));
                // The first argument, the control group, is ignored; only the control number is
                // looked up among the pressed ones.
                case 0x580417101DDB492F: return w.Pressed.Contains(I(1));
                case 0xD3C2E180A40F031E: return w.Cutscene;
                case 0xD9D2CFFF49FAB35F: return w.Switching;
                // Only the player can be getting in, and no vehicle is consulted.
                case 0xBB062B2B5722478E: return Arg(0) == StandIn.World.Player && w.GettingIn;
                case 0x2AFE52F782F25775: return Arg(0) == StandIn.World.Player && w.PhoneOut;
                case 0xA808AA1D79230FC2: return Arg(0) is Ped ped && Arg(1) is Vehicle vehicle && ped.vehicle == vehicle;
                case 0x45A9187928F4B9E3: return w.BoatModels.Contains(unchecked((uint)I(0)));
                case 0x46E571A0E20D01F1: return V() != null && !V().smashedWindows.Contains(I(1));
                case 0xAD738C3085FE7E11: if (Arg(0) is Entity entity) entity.missionEntity = true; return null;
                case 0xCDE5E70C1DDB954C: if (V() != null) V().alarm = B(1); return null;
                case 0x79D3B596FE44EE8B: if (V() != null) V().DirtLevel = F(1); return null;
                case 0x2497C4717C8B881E: if (V() != null) V().engine = B(1); return null;
                default: return null;
            }
        }
    }
}
