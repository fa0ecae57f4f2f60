/*
 * Snapshots the live state of one of three personal vehicles into that slot's settings object and
 * copies each stored value into a matching field. A slot number picks both the vehicle and the
 * settings object. Every property is then written under the current section and read straight
 * back, so each field holds what the settings object returns for that key rather than the raw game
 * value. CharacterDetectionFunction runs before the first write, and Save runs once after the
 * last, so a throw partway through means nothing is persisted.
 */
using System;

using GTA;
using NAudio.Wave;
using GTA.Native;
using GTA.Math;

using System.Windows.Forms;
using System.Drawing;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {
        /// <summary>
        /// Records the vehicle in slot i (1 to 3) into that slot's settings and refreshes the
        /// VEHICLE_* fields from them. Any other value of i matches no branch. PlayerVehicle then
        /// stays null, config keeps whatever it last held, and the method does nothing.
        /// </summary>
        private void VehicleUpdateStatusFunction(int i)
        {
            // Starts as null so an out-of-range slot or an empty personal vehicle reference falls
            // through the guard below without touching any settings.
            Vehicle PlayerVehicle = null;
            // config is reassigned even when the chosen vehicle is null. For example, i == 1 with
            // PersonalVehicle1 null still leaves config pointing at slot1 for later callers,
            // although nothing is written.
            if (i == 1) { PlayerVehicle = PersonalVehicle1; config = slot1; }
            if (i == 2) { PlayerVehicle = PersonalVehicle2; config = slot2; }
            if (i == 3) { PlayerVehicle = PersonalVehicle3; config = slot3; }

            // Every write below dereferences PlayerVehicle, so this check is the only thing
            // keeping a missing vehicle from throwing.
            if (PlayerVehicle != null)
            {
                // Called before any key is written, so whatever it sets up is in place when the
                // first SetValue uses section.
                CharacterDetectionFunction();

                // Update Vehicle & Mods
                config.SetValue(section, "VEHICLE_MODEL", Function.Call<uint>(Hash.GET_ENTITY_MODEL, PlayerVehicle));
                // The model is written as the uint from the native call and read back as a
                // VehicleHash, with 0 as the fallback if the read yields nothing usable.
                VEHICLE_MODEL = config.GetValue<VehicleHash>(section, "VEHICLE_MODEL", 0);

                config.SetValue(section, "VEHICLE_ENVEFF_SCALE", Function.Call<float>(Hash.GET_VEHICLE_ENVEFF_SCALE, PlayerVehicle));
                // Each field below is filled from the value just written rather than from the
                // vehicle. This keeps the field equal to what the settings return for that key.
                VEHICLE_ENVEFF_SCALE = config.GetValue<float>(section, "VEHICLE_ENVEFF_SCALE", 0);

                // VEHICLE_MOD_1 through VEHICLE_MOD_42 are numbered in the order of the calls
                // below. Whatever restores them must use the same number-to-slot pairing, or mods
                // land in the wrong slots.
                config.SetValue(section, "VEHICLE_MOD_1", PlayerVehicle.GetMod(GTA.VehicleMod.Aerials));
                // Each mod field stores the index GetMod returns for its slot, falling back to 0
                // only if the stored value cannot be read back.
                VEHICLE_MOD_1 = config.GetValue<int>(section, "VEHICLE_MOD_1", 0);

                config.SetValue(section, "VEHICLE_MOD_2", PlayerVehicle.GetMod(GTA.VehicleMod.AirFilter));
                VEHICLE_MOD_2 = config.GetValue<int>(section, "VEHICLE_MOD_2", 0);

                config.SetValue(section, "VEHICLE_MOD_3", PlayerVehicle.GetMod(GTA.VehicleMod.ArchCover));
                VEHICLE_MOD_3 = config.GetValue<int>(section, "VEHICLE_MOD_3", 0);

                config.SetValue(section, "VEHICLE_MOD_4", PlayerVehicle.GetMod(GTA.VehicleMod.Armor));
                VEHICLE_MOD_4 = config.GetValue<int>(section, "VEHICLE_MOD_4", 0);

                config.SetValue(section, "VEHICLE_MOD_5", PlayerVehicle.GetMod(GTA.VehicleMod.Brakes));
                VEHICLE_MOD_5 = config.GetValue<int>(section, "VEHICLE_MOD_5", 0);

                config.SetValue(section, "VEHICLE_MOD_6", PlayerVehicle.GetMod(GTA.VehicleMod.ColumnShifterLevers));
                VEHICLE_MOD_6 = config.GetValue<int>(section, "VEHICLE_MOD_6", 0);

                config.SetValue(section, "VEHICLE_MOD_7", PlayerVehicle.GetMod(GTA.VehicleMod.Dashboard));
                VEHICLE_MOD_7 = config.GetValue<int>(section, "VEHICLE_MOD_7", 0);

                config.SetValue(section, "VEHICLE_MOD_8", PlayerVehicle.GetMod(GTA.VehicleMod.DialDesign));
                VEHICLE_MOD_8 = config.GetValue<int>(section, "VEHICLE_MOD_8", 0);

                config.SetValue(section, "VEHICLE_MOD_9", PlayerVehicle.GetMod(GTA.VehicleMod.DoorSpeakers));
                VEHICLE_MOD_9 = config.GetValue<int>(section, "VEHICLE_MOD_9", 0);

                config.SetValue(section, "VEHICLE_MOD_10", PlayerVehicle.GetMod(GTA.VehicleMod.Engine));
                VEHICLE_MOD_10 = config.GetValue<int>(section, "VEHICLE_MOD_10", 0);

                config.SetValue(section, "VEHICLE_MOD_11", PlayerVehicle.GetMod(GTA.VehicleMod.EngineBlock));
                VEHICLE_MOD_11 = config.GetValue<int>(section, "VEHICLE_MOD_11", 0);

                config.SetValue(section, "VEHICLE_MOD_12", PlayerVehicle.GetMod(GTA.VehicleMod.Exhaust));
                VEHICLE_MOD_12 = config.GetValue<int>(section, "VEHICLE_MOD_12", 0);

                config.SetValue(section, "VEHICLE_MOD_13", PlayerVehicle.GetMod(GTA.VehicleMod.Fender));
                VEHICLE_MOD_13 = config.GetValue<int>(section, "VEHICLE_MOD_13", 0);

                config.SetValue(section, "VEHICLE_MOD_14", PlayerVehicle.GetMod(GTA.VehicleMod.Frame));
                VEHICLE_MOD_14 = config.GetValue<int>(section, "VEHICLE_MOD_14", 0);

                config.SetValue(section, "VEHICLE_MOD_15", PlayerVehicle.GetMod(GTA.VehicleMod.FrontBumper));
                VEHICLE_MOD_15 = config.GetValue<int>(section, "VEHICLE_MOD_15", 0);

                config.SetValue(section, "VEHICLE_MOD_16", PlayerVehicle.GetMod(GTA.VehicleMod.Grille));
                VEHICLE_MOD_16 = config.GetValue<int>(section, "VEHICLE_MOD_16", 0);

                config.SetValue(section, "VEHICLE_MOD_17", PlayerVehicle.GetMod(GTA.VehicleMod.Hood));
                VEHICLE_MOD_17 = config.GetValue<int>(section, "VEHICLE_MOD_17", 0);

                config.SetValue(section, "VEHICLE_MOD_18", PlayerVehicle.GetMod(GTA.VehicleMod.Horns));
                VEHICLE_MOD_18 = config.GetValue<int>(section, "VEHICLE_MOD_18", 0);

                config.SetValue(section, "VEHICLE_MOD_19", PlayerVehicle.GetMod(GTA.VehicleMod.Hydraulics));
                VEHICLE_MOD_19 = config.GetValue<int>(section, "VEHICLE_MOD_19", 0);

                // Livery is stored through the same GetMod path as the body parts, as
                // VEHICLE_MOD_20.
                config.SetValue(section, "VEHICLE_MOD_20", PlayerVehicle.GetMod(GTA.VehicleMod.Livery));
                VEHICLE_MOD_20 = config.GetValue<int>(section, "VEHICLE_MOD_20", 0);

                config.SetValue(section, "VEHICLE_MOD_21", PlayerVehicle.GetMod(GTA.VehicleMod.Ornaments));
                VEHICLE_MOD_21 = config.GetValue<int>(section, "VEHICLE_MOD_21", 0);

                config.SetValue(section, "VEHICLE_MOD_22", PlayerVehicle.GetMod(GTA.VehicleMod.Plaques));
                VEHICLE_MOD_22 = config.GetValue<int>(section, "VEHICLE_MOD_22", 0);

                config.SetValue(section, "VEHICLE_MOD_23", PlayerVehicle.GetMod(GTA.VehicleMod.PlateHolder));
                VEHICLE_MOD_23 = config.GetValue<int>(section, "VEHICLE_MOD_23", 0);

                config.SetValue(section, "VEHICLE_MOD_24", PlayerVehicle.GetMod(GTA.VehicleMod.RearBumper));
                VEHICLE_MOD_24 = config.GetValue<int>(section, "VEHICLE_MOD_24", 0);

                config.SetValue(section, "VEHICLE_MOD_25", PlayerVehicle.GetMod(GTA.VehicleMod.RightFender));
                VEHICLE_MOD_25 = config.GetValue<int>(section, "VEHICLE_MOD_25", 0);

                config.SetValue(section, "VEHICLE_MOD_26", PlayerVehicle.GetMod(GTA.VehicleMod.Roof));
                VEHICLE_MOD_26 = config.GetValue<int>(section, "VEHICLE_MOD_26", 0);

                config.SetValue(section, "VEHICLE_MOD_27", PlayerVehicle.GetMod(GTA.VehicleMod.Seats));
                VEHICLE_MOD_27 = config.GetValue<int>(section, "VEHICLE_MOD_27", 0);

                config.SetValue(section, "VEHICLE_MOD_28", PlayerVehicle.GetMod(GTA.VehicleMod.SideSkirt));
                VEHICLE_MOD_28 = config.GetValue<int>(section, "VEHICLE_MOD_28", 0);

                config.SetValue(section, "VEHICLE_MOD_29", PlayerVehicle.GetMod(GTA.VehicleMod.Speakers));
                VEHICLE_MOD_29 = config.GetValue<int>(section, "VEHICLE_MOD_29", 0);

                config.SetValue(section, "VEHICLE_MOD_30", PlayerVehicle.GetMod(GTA.VehicleMod.Spoilers));
                VEHICLE_MOD_30 = config.GetValue<int>(section, "VEHICLE_MOD_30", 0);

                config.SetValue(section, "VEHICLE_MOD_31", PlayerVehicle.GetMod(GTA.VehicleMod.SteeringWheels));
                VEHICLE_MOD_31 = config.GetValue<int>(section, "VEHICLE_MOD_31", 0);

                config.SetValue(section, "VEHICLE_MOD_32", PlayerVehicle.GetMod(GTA.VehicleMod.Suspension));
                VEHICLE_MOD_32 = config.GetValue<int>(section, "VEHICLE_MOD_32", 0);

                config.SetValue(section, "VEHICLE_MOD_33", PlayerVehicle.GetMod(GTA.VehicleMod.Transmission));
                VEHICLE_MOD_33 = config.GetValue<int>(section, "VEHICLE_MOD_33", 0);

                config.SetValue(section, "VEHICLE_MOD_34", PlayerVehicle.GetMod(GTA.VehicleMod.Trim));
                VEHICLE_MOD_34 = config.GetValue<int>(section, "VEHICLE_MOD_34", 0);

                config.SetValue(section, "VEHICLE_MOD_35", PlayerVehicle.GetMod(GTA.VehicleMod.TrimDesign));
                VEHICLE_MOD_35 = config.GetValue<int>(section, "VEHICLE_MOD_35", 0);

                config.SetValue(section, "VEHICLE_MOD_36", PlayerVehicle.GetMod(GTA.VehicleMod.Windows));
                VEHICLE_MOD_36 = config.GetValue<int>(section, "VEHICLE_MOD_36", 0);

                // Front and rear wheels are separate slots: FrontWheels is VEHICLE_MOD_37 and
                // BackWheels is VEHICLE_MOD_42. They are not adjacent numbers.
                config.SetValue(section, "VEHICLE_MOD_37", PlayerVehicle.GetMod(GTA.VehicleMod.FrontWheels));
                VEHICLE_MOD_37 = config.GetValue<int>(section, "VEHICLE_MOD_37", 0);

                config.SetValue(section, "VEHICLE_MOD_38", PlayerVehicle.GetMod(GTA.VehicleMod.VanityPlates));
                VEHICLE_MOD_38 = config.GetValue<int>(section, "VEHICLE_MOD_38", 0);

                config.SetValue(section, "VEHICLE_MOD_39", PlayerVehicle.GetMod(GTA.VehicleMod.Trunk));
                VEHICLE_MOD_39 = config.GetValue<int>(section, "VEHICLE_MOD_39", 0);

                config.SetValue(section, "VEHICLE_MOD_40", PlayerVehicle.GetMod(GTA.VehicleMod.Tank));
                VEHICLE_MOD_40 = config.GetValue<int>(section, "VEHICLE_MOD_40", 0);

                config.SetValue(section, "VEHICLE_MOD_41", PlayerVehicle.GetMod(GTA.VehicleMod.Struts));
                VEHICLE_MOD_41 = config.GetValue<int>(section, "VEHICLE_MOD_41", 0);

                config.SetValue(section, "VEHICLE_MOD_42", PlayerVehicle.GetMod(GTA.VehicleMod.BackWheels));
                VEHICLE_MOD_42 = config.GetValue<int>(section, "VEHICLE_MOD_42", 0);

                // The colour combination is stored as an int under its own key, apart from the
                // individual paint colours that follow.
                config.SetValue(section, "VEHICLE_EXTRA_COLOURS", PlayerVehicle.ColorCombination);
                VEHICLE_EXTRA_COLOURS = config.GetValue<int>(section, "VEHICLE_EXTRA_COLOURS", 0);

                config.SetValue(section, "VEHICLE_MOD_PEARLESCENT_COLOR", PlayerVehicle.PearlescentColor);
                // Pearlescent, primary and secondary colours fall back to MetallicFrostWhite if
                // the stored value cannot be read as a VehicleColor.
                VEHICLE_MOD_PEARLESCENT_COLOR = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite);

                config.SetValue(section, "VEHICLE_MOD_COLOR_1", PlayerVehicle.PrimaryColor);
                VEHICLE_MOD_COLOR_1 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite);

                config.SetValue(section, "VEHICLE_MOD_COLOR_2", PlayerVehicle.SecondaryColor);
                VEHICLE_MOD_COLOR_2 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite);

                config.SetValue(section, "VEHICLE_DASHBOARD_COLOUR", PlayerVehicle.DashboardColor);
                // Dashboard and trim colours use MatteBlack as their fallback instead of the white
                // used for the body paints.
                VEHICLE_DASHBOARD_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_DASHBOARD_COLOUR", VehicleColor.MatteBlack);

                config.SetValue(section, "VEHICLE_TRIM_COLOUR", PlayerVehicle.TrimColor);
                VEHICLE_TRIM_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_TRIM_COLOUR", VehicleColor.MatteBlack);

                // The mod kit comes from a native call rather than a wrapper property and is kept
                // as a plain int.
                config.SetValue(section, "VEHICLE_MOD_KIT", Function.Call<int>(Hash.GET_VEHICLE_MOD_KIT, PlayerVehicle));
                VEHICLE_MOD_KIT = config.GetValue<int>(section, "VEHICLE_MOD_KIT", 0);

                // Toggle mods are stored as plain on/off booleans, separate from the indexed mods
                // above.
                config.SetValue(section, "VEHICLE_TURBO", PlayerVehicle.IsToggleModOn(GTA.VehicleToggleMod.Turbo));
                VEHICLE_TURBO = config.GetValue<bool>(section, "VEHICLE_TURBO", false);

                config.SetValue(section, "VEHICLE_XENON", PlayerVehicle.IsToggleModOn(GTA.VehicleToggleMod.XenonHeadlights));
                VEHICLE_XENON = config.GetValue<bool>(section, "VEHICLE_XENON", false);

                config.SetValue(section, "VEHICLE_TIRESMOKE", PlayerVehicle.IsToggleModOn(GTA.VehicleToggleMod.TireSmoke));
                VEHICLE_TIRESMOKE = config.GetValue<bool>(section, "VEHICLE_TIRESMOKE", false);

                config.SetValue(section, "VEHICLE_TIRESMOKE_COLOR", PlayerVehicle.TireSmokeColor);
                // Tire smoke colour is a System.Drawing.Color and is stored whether or not the
                // tire smoke toggle above is on, with Wheat as the read-back fallback.
                VEHICLE_TIRESMOKE_COLOR = config.GetValue<System.Drawing.Color>(section, "VEHICLE_TIRESMOKE_COLOR", System.Drawing.Color.Wheat);

                config.SetValue(section, "VEHICLE_ALARM", PlayerVehicle.AlarmActive);
                VEHICLE_ALARM = config.GetValue<bool>(section, "VEHICLE_ALARM", false);

                // The lock status round-trips as a VehicleLockStatus enum, falling back to None.
                config.SetValue(section, "VEHICLE_DOORS_LOCK", PlayerVehicle.LockStatus);
                VEHICLE_DOORS_LOCK = config.GetValue<VehicleLockStatus>(section, "VEHICLE_DOORS_LOCK", VehicleLockStatus.None);

                // Each neon side gets its own on/off flag, while a single colour below covers all
                // four.
                config.SetValue(section, "VEHICLE_NEON_BACK", PlayerVehicle.IsNeonLightsOn(VehicleNeonLight.Back));
                VEHICLE_NEON_BACK = config.GetValue<bool>(section, "VEHICLE_NEON_BACK", false);

                config.SetValue(section, "VEHICLE_NEON_FRONT", PlayerVehicle.IsNeonLightsOn(VehicleNeonLight.Front));
                VEHICLE_NEON_FRONT = config.GetValue<bool>(section, "VEHICLE_NEON_FRONT", false);

                config.SetValue(section, "VEHICLE_NEON_LEFT", PlayerVehicle.IsNeonLightsOn(VehicleNeonLight.Left));
                VEHICLE_NEON_LEFT = config.GetValue<bool>(section, "VEHICLE_NEON_LEFT", false);

                config.SetValue(section, "VEHICLE_NEON_RIGHT", PlayerVehicle.IsNeonLightsOn(VehicleNeonLight.Right));
                VEHICLE_NEON_RIGHT = config.GetValue<bool>(section, "VEHICLE_NEON_RIGHT", false);

                config.SetValue(section, "VEHICLE_NEON_LIGHTS_COLOUR", PlayerVehicle.NeonLightsColor);
                // As with tire smoke, the neon colour is saved even when every neon side is off.
                VEHICLE_NEON_LIGHTS_COLOUR = config.GetValue<System.Drawing.Color>(section, "VEHICLE_NEON_LIGHTS_COLOUR", System.Drawing.Color.Wheat);

                config.SetValue(section, "VEHICLE_WINDOW_TINT", PlayerVehicle.WindowTint);
                VEHICLE_WINDOW_TINT = config.GetValue<GTA.VehicleWindowTint>(section, "VEHICLE_WINDOW_TINT", VehicleWindowTint.None);

                config.SetValue(section, "VEHICLE_ENGINE_HEALTH", PlayerVehicle.EngineHealth);
                // Engine and body health both fall back to 800 if unreadable.
                VEHICLE_ENGINE_HEALTH = config.GetValue<float>(section, "VEHICLE_ENGINE_HEALTH", 800);

                config.SetValue(section, "VEHICLE_BODY_HEALTH", PlayerVehicle.BodyHealth);
                VEHICLE_BODY_HEALTH = config.GetValue<float>(section, "VEHICLE_BODY_HEALTH", 800.0f);

                // For headlights, bumpers and the door keys further down, true means broken or
                // detached.
                config.SetValue(section, "VEHICLE_LEFT_HEADLIGHT", PlayerVehicle.LeftHeadLightBroken);
                VEHICLE_LEFT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_LEFT_HEADLIGHT", false);

                config.SetValue(section, "VEHICLE_RIGHT_HEADLIGHT", PlayerVehicle.RightHeadLightBroken);
                VEHICLE_RIGHT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_RIGHT_HEADLIGHT", false);

                config.SetValue(section, "VEHICLE_FRONT_BUMPER", PlayerVehicle.IsFrontBumperBrokenOff);
                VEHICLE_FRONT_BUMPER = config.GetValue<bool>(section, "VEHICLE_FRONT_BUMPER", false);

                config.SetValue(section, "VEHICLE_REAR_BUMPER", PlayerVehicle.IsRearBumperBrokenOff);
                VEHICLE_REAR_BUMPER = config.GetValue<bool>(section, "VEHICLE_REAR_BUMPER", false);

                // The window keys store the native intact result, so here true means the glass is
                // whole, the opposite sense to the broken flags above. The native index used per
                // key is: left 1, right 0, left rear 3, right rear 2.
                config.SetValue(section, "VEHICLE_LEFT_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, PlayerVehicle, 1));
                // The fallback of false would read an unreadable entry as a broken window.
                VEHICLE_LEFT_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_WINDOW", false);

                config.SetValue(section, "VEHICLE_RIGHT_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, PlayerVehicle, 0));
                VEHICLE_RIGHT_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_WINDOW", false);

                config.SetValue(section, "VEHICLE_LEFT_REAR_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, PlayerVehicle, 3));
                VEHICLE_LEFT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_REAR_WINDOW", false);

                config.SetValue(section, "VEHICLE_RIGHT_REAR_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, PlayerVehicle, 2));
                VEHICLE_RIGHT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_REAR_WINDOW", false);

                // Engine running and headlights on are stored so the running state can be captured
                // along with the damage state.
                config.SetValue(section, "VEHICLE_ENGINE_STAT", PlayerVehicle.EngineRunning);
                VEHICLE_ENGINE_STAT = config.GetValue<bool>(section, "VEHICLE_ENGINE_STAT", false);

                config.SetValue(section, "VEHICLE_HEADLIGHTS_STAT", PlayerVehicle.LightsOn);
                VEHICLE_HEADLIGHTS_STAT = config.GetValue<bool>(section, "VEHICLE_HEADLIGHTS_STAT", false);

                // The plate text comes from a native call and is stored as returned.
                config.SetValue(section, "VEHICLE_NUMBER_PLATE_TEXT", Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, PlayerVehicle));
                VEHICLE_NUMBER_PLATE_TEXT = config.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "");

                // The plate style index is stored separately from the plate text.
                config.SetValue(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", Function.Call<int>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT_INDEX, PlayerVehicle));
                VEHICLE_NUMBER_PLATE_TEXT_INDEX = config.GetValue<int>(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", 0);

                config.SetValue(section, "VEHICLE_DIRT_LEVEL", PlayerVehicle.DirtLevel);
                VEHICLE_DIRT_LEVEL = config.GetValue<float>(section, "VEHICLE_DIRT_LEVEL", 0.0f);

                // Position and rotation are split into six float keys, one per axis, each falling
                // back to 0 if unreadable.
                config.SetValue(section, "VEHICLE_POSITION_X", PlayerVehicle.Position.X);
                VEHICLE_POSITION_X = config.GetValue<float>(section, "VEHICLE_POSITION_X", 0.0f);

                config.SetValue(section, "VEHICLE_POSITION_Y", PlayerVehicle.Position.Y);
                VEHICLE_POSITION_Y = config.GetValue<float>(section, "VEHICLE_POSITION_Y", 0.0f);

                config.SetValue(section, "VEHICLE_POSITION_Z", PlayerVehicle.Position.Z);
                VEHICLE_POSITION_Z = config.GetValue<float>(section, "VEHICLE_POSITION_Z", 0.0f);

                config.SetValue(section, "VEHICLE_ROTATION_X", PlayerVehicle.Rotation.X);
                VEHICLE_ROTATION_X = config.GetValue<float>(section, "VEHICLE_ROTATION_X", 0.0f);

                config.SetValue(section, "VEHICLE_ROTATION_Y", PlayerVehicle.Rotation.Y);
                VEHICLE_ROTATION_Y = config.GetValue<float>(section, "VEHICLE_ROTATION_Y", 0.0f);

                config.SetValue(section, "VEHICLE_ROTATION_Z", PlayerVehicle.Rotation.Z);
                VEHICLE_ROTATION_Z = config.GetValue<float>(section, "VEHICLE_ROTATION_Z", 0.0f);

                // These six keys record whether each door, the hood and the trunk is broken off.
                // The matching _OPEN keys below record whether they are open, so a door can be
                // saved as both intact and open.
                config.SetValue(section, "VEHICLE_LEFT_DOOR", PlayerVehicle.IsDoorBroken(VehicleDoor.FrontLeftDoor));
                VEHICLE_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR", false);

                config.SetValue(section, "VEHICLE_RIGHT_DOOR", PlayerVehicle.IsDoorBroken(VehicleDoor.FrontRightDoor));
                VEHICLE_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR", false);

                config.SetValue(section, "VEHICLE_REAR_LEFT_DOOR", PlayerVehicle.IsDoorBroken(VehicleDoor.BackLeftDoor));
                VEHICLE_REAR_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR", false);

                config.SetValue(section, "VEHICLE_REAR_RIGHT_DOOR", PlayerVehicle.IsDoorBroken(VehicleDoor.BackRightDoor));
                VEHICLE_REAR_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR", false);

                config.SetValue(section, "VEHICLE_BONNET", PlayerVehicle.IsDoorBroken(VehicleDoor.Hood));
                VEHICLE_BONNET = config.GetValue<bool>(section, "VEHICLE_BONNET", false);

                config.SetValue(section, "VEHICLE_TRUNK", PlayerVehicle.IsDoorBroken(VehicleDoor.Trunk));
                VEHICLE_TRUNK = config.GetValue<bool>(section, "VEHICLE_TRUNK", false);

                // Open state is captured independently of the broken state above, using the same
                // six doors.
                config.SetValue(section, "VEHICLE_LEFT_DOOR_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.FrontLeftDoor));
                VEHICLE_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR_OPEN", false);

                config.SetValue(section, "VEHICLE_RIGHT_DOOR_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.FrontRightDoor));
                VEHICLE_RIGHT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR_OPEN", false);

                config.SetValue(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.BackLeftDoor));
                VEHICLE_REAR_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", false);

                config.SetValue(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.BackRightDoor));
                VEHICLE_REAR_RIGHT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", false);

                config.SetValue(section, "VEHICLE_BONNET_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.Hood));
                VEHICLE_BONNET_OPEN = config.GetValue<bool>(section, "VEHICLE_BONNET_OPEN", false);

                config.SetValue(section, "VEHICLE_TRUNK_OPEN", PlayerVehicle.IsDoorOpen(VehicleDoor.Trunk));
                VEHICLE_TRUNK_OPEN = config.GetValue<bool>(section, "VEHICLE_TRUNK_OPEN", false);

                // Tire keys do not follow the wheel indices in order. TIRE_1 and TIRE_2 use wheels
                // 0 and 1, TIRE_3 and TIRE_4 use 4 and 5, and TIRE_5 and TIRE_6 use 2 and 3.
                // Whatever restores them must use the same mapping.
                config.SetValue(section, "VEHICLE_TIRE_1", PlayerVehicle.IsTireBurst(0));
                // true here means the tire is burst.
                VEHICLE_TIRE_1 = config.GetValue<bool>(section, "VEHICLE_TIRE_1", false);

                config.SetValue(section, "VEHICLE_TIRE_2", PlayerVehicle.IsTireBurst(1));
                VEHICLE_TIRE_2 = config.GetValue<bool>(section, "VEHICLE_TIRE_2", false);

                config.SetValue(section, "VEHICLE_TIRE_3", PlayerVehicle.IsTireBurst(4));
                VEHICLE_TIRE_3 = config.GetValue<bool>(section, "VEHICLE_TIRE_3", false);

                config.SetValue(section, "VEHICLE_TIRE_4", PlayerVehicle.IsTireBurst(5));
                VEHICLE_TIRE_4 = config.GetValue<bool>(section, "VEHICLE_TIRE_4", false);

                config.SetValue(section, "VEHICLE_TIRE_5", PlayerVehicle.IsTireBurst(2));
                VEHICLE_TIRE_5 = config.GetValue<bool>(section, "VEHICLE_TIRE_5", false);

                config.SetValue(section, "VEHICLE_TIRE_6", PlayerVehicle.IsTireBurst(3));
                VEHICLE_TIRE_6 = config.GetValue<bool>(section, "VEHICLE_TIRE_6", false);

                // The stolen flag is stored so it can be kept with the rest of the vehicle's
                // state.
                config.SetValue(section, "VEHICLE_STOLEN", PlayerVehicle.IsStolen);
                VEHICLE_STOLEN = config.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                config.SetValue(section, "VEHICLE_FUEL_LEVEL", PlayerVehicle.FuelLevel);
                // Fuel falls back to 100 if unreadable.
                VEHICLE_FUEL_LEVEL = config.GetValue<float>(section, "VEHICLE_FUEL_LEVEL", 100);

                // Looks up the front windscreen bone by name. The result is used only to decide
                // the flag below, not stored.
                var windshield = Function.Call<int>(GTA.Native.Hash.GET_ENTITY_BONE_INDEX_BY_NAME, PlayerVehicle, "windscreen");
                // A bone index of -1 means the model has no bone of that name, so the flag records
                // whether the bone exists, not whether the glass is damaged.
                if (windshield == -1)
                {
                    config.SetValue(section, "VEHICLE_WINDSHIELD", false);
                    // The fallback of true never applies here because false was just written. The
                    // field therefore ends up false for models without the bone.
                    VEHICLE_WINDSHIELD = config.GetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
                }
                else
                {
                    // If it has the windshield bone
                    config.SetValue(section, "VEHICLE_WINDSHIELD", true);
                    // Any non-negative bone index counts as having a windscreen, so the key is
                    // true.
                    VEHICLE_WINDSHIELD = config.GetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
                }

                // The same presence check is done for the rear windscreen bone. Its result goes
                // under VEHICLE_REAR_WINDOW, which is a separate key from the side-window
                // VEHICLE_LEFT_REAR_WINDOW and VEHICLE_RIGHT_REAR_WINDOW.
                var rearWindshield = Function.Call<int>(GTA.Native.Hash.GET_ENTITY_BONE_INDEX_BY_NAME, PlayerVehicle, "windscreen_r");
                if (rearWindshield == -1)
                {
                    config.SetValue(section, "VEHICLE_REAR_WINDOW", false);
                    // As with the front windscreen, false was just written, so the true fallback
                    // is not used and the field is false when the bone is missing.
                    VEHICLE_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_REAR_WINDOW", true);
                }
                else
                {
                    // If it has the rear windshield bone
                    config.SetValue(section, "VEHICLE_REAR_WINDOW", true);
                    // The field is true whenever the rear windscreen bone was found.
                    VEHICLE_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_REAR_WINDOW", true);
                }

                // Persists all the values written above in one call. It runs only once every read
                // has succeeded, so a failure earlier in the method leaves the saved slot as it
                // was.
                config.Save();
            }
        }
    }
}
