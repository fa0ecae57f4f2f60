/*
 * Captures the state of one vehicle into one of three settings slots and mirrors every saved value
 * into a matching field of the partial class. The slot number picks which settings object `config`
 * points to. A shared detection call runs next. Then each property is read from
 * `closestCharVehicle`, written under a key in `section`, and immediately read back into its
 * `VEHICLE_*` field, so the fields and the slot agree key for key. Save is called once, after all
 * keys are set. Last, an on-screen notification and a sound confirm the save.
 */
using System;
using System.Drawing;
using GTA;
using GTA.Native;
using GTA.Math;
using NAudio;
using NAudio.Wave;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {

        /// <summary>
        /// Argument i chooses the slot: 1, 2 or 3 make config refer to slot1, slot2 or slot3. Any
        /// other value leaves config as it was, so the save goes into whichever settings object
        /// config last held. Every value below follows the same two-step pattern: SetValue with the
        /// live game value, then GetValue of the same key into the field. The GetValue default only
        /// matters if the key just written is not found on read-back.
        /// </summary>
        private void VehicleSaveFunction(int i)
        {

            // These are three separate ifs rather than an else-if chain; since i can equal only
            // one of 1, 2 or 3, at most one assignment runs.
            if (i == 1)
            {
                config = slot1;
            }

            if (i == 2)
            {
                config = slot2;
            }

            if (i == 3)
            {
                config = slot3;
            }
           
            // This call comes after config is chosen and before the first use of section and
            // closestCharVehicle, which every following line reads.
            CharacterDetectionFunction();

            /*
        **********************************************
        *      SAVING PERSONAL VEHICLE SETUP  
        **********************************************
        */
            
            config.SetValue<uint>(section, "VEHICLE_MODEL", Function.Call<uint>(Hash.GET_ENTITY_MODEL, closestCharVehicle)); // get saved model of vehicle
            // The model is written as the uint returned by GET_ENTITY_MODEL but read back as
            // VehicleHash, so the field holds the same number typed as the enum; the fallback is
            // enum value 0.
            VEHICLE_MODEL = config.GetValue<VehicleHash>(section, "VEHICLE_MODEL", 0);

            // Paint fade is fetched through a native call rather than a Vehicle property and is
            // stored as a float with fallback 0.
            config.SetValue<float>(section, "VEHICLE_ENVEFF_SCALE", Function.Call<float>(Hash._GET_VEHICLE_PAINT_FADE, closestCharVehicle));
            VEHICLE_ENVEFF_SCALE = config.GetValue<float>(section, "VEHICLE_ENVEFF_SCALE", 0);

            //mod1-42
            config.SetValue<int>(section, "VEHICLE_MOD_1", closestCharVehicle.GetMod(VehicleMod.Aerials));
            // The number in each VEHICLE_MOD_n key is the line's position in this list, not the
            // VehicleMod value: key 1 is Aerials, key 2 AirFilter, and so on to key 42,
            // BackWheels. Anything that reads a slot back must use the same order. Inserting or
            // reordering lines here changes what existing saves mean.
            VEHICLE_MOD_1 = config.GetValue<int>(section, "VEHICLE_MOD_1", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_2", closestCharVehicle.GetMod(VehicleMod.AirFilter));
            VEHICLE_MOD_2 = config.GetValue<int>(section, "VEHICLE_MOD_2", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_3", closestCharVehicle.GetMod(VehicleMod.ArchCover));
            VEHICLE_MOD_3 = config.GetValue<int>(section, "VEHICLE_MOD_3", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_4", closestCharVehicle.GetMod(VehicleMod.Armor));
            VEHICLE_MOD_4 = config.GetValue<int>(section, "VEHICLE_MOD_4", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_5", closestCharVehicle.GetMod(VehicleMod.Brakes));
            VEHICLE_MOD_5 = config.GetValue<int>(section, "VEHICLE_MOD_5", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_6", closestCharVehicle.GetMod(VehicleMod.ColumnShifterLevers));
            VEHICLE_MOD_6 = config.GetValue<int>(section, "VEHICLE_MOD_6", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_7", closestCharVehicle.GetMod(VehicleMod.Dashboard));
            VEHICLE_MOD_7 = config.GetValue<int>(section, "VEHICLE_MOD_7", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_8", closestCharVehicle.GetMod(VehicleMod.DialDesign));
            VEHICLE_MOD_8 = config.GetValue<int>(section, "VEHICLE_MOD_8", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_9", closestCharVehicle.GetMod(VehicleMod.DoorSpeakers));
            VEHICLE_MOD_9 = config.GetValue<int>(section, "VEHICLE_MOD_9", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_10", closestCharVehicle.GetMod(VehicleMod.Engine));
            VEHICLE_MOD_10 = config.GetValue<int>(section, "VEHICLE_MOD_10", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_11", closestCharVehicle.GetMod(VehicleMod.EngineBlock));
            VEHICLE_MOD_11 = config.GetValue<int>(section, "VEHICLE_MOD_11", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_12", closestCharVehicle.GetMod(VehicleMod.Exhaust));
            VEHICLE_MOD_12 = config.GetValue<int>(section, "VEHICLE_MOD_12", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_13", closestCharVehicle.GetMod(VehicleMod.Fender));
            VEHICLE_MOD_13 = config.GetValue<int>(section, "VEHICLE_MOD_13", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_14", closestCharVehicle.GetMod(VehicleMod.Frame));
            VEHICLE_MOD_14 = config.GetValue<int>(section, "VEHICLE_MOD_14", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_15", closestCharVehicle.GetMod(VehicleMod.FrontBumper));
            VEHICLE_MOD_15 = config.GetValue<int>(section, "VEHICLE_MOD_15", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_16", closestCharVehicle.GetMod(VehicleMod.Grille));
            VEHICLE_MOD_16 = config.GetValue<int>(section, "VEHICLE_MOD_16", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_17", closestCharVehicle.GetMod(VehicleMod.Hood));
            VEHICLE_MOD_17 = config.GetValue<int>(section, "VEHICLE_MOD_17", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_18", closestCharVehicle.GetMod(VehicleMod.Horns));
            VEHICLE_MOD_18 = config.GetValue<int>(section, "VEHICLE_MOD_18", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_19", closestCharVehicle.GetMod(VehicleMod.Hydraulics));
            VEHICLE_MOD_19 = config.GetValue<int>(section, "VEHICLE_MOD_19", 0);

            // Livery is handled as an ordinary mod slot and saved as key 20, between Hydraulics
            // (19) and Ornaments (21).
            config.SetValue<int>(section, "VEHICLE_MOD_20", closestCharVehicle.GetMod(VehicleMod.Livery));
            VEHICLE_MOD_20 = config.GetValue<int>(section, "VEHICLE_MOD_20", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_21", closestCharVehicle.GetMod(VehicleMod.Ornaments));
            VEHICLE_MOD_21 = config.GetValue<int>(section, "VEHICLE_MOD_21", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_22", closestCharVehicle.GetMod(VehicleMod.Plaques));
            VEHICLE_MOD_22 = config.GetValue<int>(section, "VEHICLE_MOD_22", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_23", closestCharVehicle.GetMod(VehicleMod.PlateHolder));
            VEHICLE_MOD_23 = config.GetValue<int>(section, "VEHICLE_MOD_23", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_24", closestCharVehicle.GetMod(VehicleMod.RearBumper));
            VEHICLE_MOD_24 = config.GetValue<int>(section, "VEHICLE_MOD_24", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_25", closestCharVehicle.GetMod(VehicleMod.RightFender));
            VEHICLE_MOD_25 = config.GetValue<int>(section, "VEHICLE_MOD_25", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_26", closestCharVehicle.GetMod(VehicleMod.Roof));
            VEHICLE_MOD_26 = config.GetValue<int>(section, "VEHICLE_MOD_26", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_27", closestCharVehicle.GetMod(VehicleMod.Seats));
            VEHICLE_MOD_27 = config.GetValue<int>(section, "VEHICLE_MOD_27", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_28", closestCharVehicle.GetMod(VehicleMod.SideSkirt));
            VEHICLE_MOD_28 = config.GetValue<int>(section, "VEHICLE_MOD_28", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_29", closestCharVehicle.GetMod(VehicleMod.Speakers));
            VEHICLE_MOD_29 = config.GetValue<int>(section, "VEHICLE_MOD_29", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_30", closestCharVehicle.GetMod(VehicleMod.Spoilers));
            VEHICLE_MOD_30 = config.GetValue<int>(section, "VEHICLE_MOD_30", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_31", closestCharVehicle.GetMod(VehicleMod.SteeringWheels));
            VEHICLE_MOD_31 = config.GetValue<int>(section, "VEHICLE_MOD_31", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_32", closestCharVehicle.GetMod(VehicleMod.Suspension));
            VEHICLE_MOD_32 = config.GetValue<int>(section, "VEHICLE_MOD_32", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_33", closestCharVehicle.GetMod(VehicleMod.Transmission));
            VEHICLE_MOD_33 = config.GetValue<int>(section, "VEHICLE_MOD_33", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_34", closestCharVehicle.GetMod(VehicleMod.Trim));
            VEHICLE_MOD_34 = config.GetValue<int>(section, "VEHICLE_MOD_34", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_35", closestCharVehicle.GetMod(VehicleMod.TrimDesign));
            VEHICLE_MOD_35 = config.GetValue<int>(section, "VEHICLE_MOD_35", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_36", closestCharVehicle.GetMod(VehicleMod.Windows));
            VEHICLE_MOD_36 = config.GetValue<int>(section, "VEHICLE_MOD_36", 0);

            // FrontWheels is key 37 while BackWheels is key 42, so the two wheel slots are not
            // adjacent in the numbering.
            config.SetValue<int>(section, "VEHICLE_MOD_37", closestCharVehicle.GetMod(VehicleMod.FrontWheels));
            VEHICLE_MOD_37 = config.GetValue<int>(section, "VEHICLE_MOD_37", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_38", closestCharVehicle.GetMod(VehicleMod.VanityPlates));
            VEHICLE_MOD_38 = config.GetValue<int>(section, "VEHICLE_MOD_38", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_39", closestCharVehicle.GetMod(VehicleMod.Trunk));
            VEHICLE_MOD_39 = config.GetValue<int>(section, "VEHICLE_MOD_39", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_40", closestCharVehicle.GetMod(VehicleMod.Tank));
            VEHICLE_MOD_40 = config.GetValue<int>(section, "VEHICLE_MOD_40", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_41", closestCharVehicle.GetMod(VehicleMod.Struts));
            VEHICLE_MOD_41 = config.GetValue<int>(section, "VEHICLE_MOD_41", 0);

            config.SetValue<int>(section, "VEHICLE_MOD_42", closestCharVehicle.GetMod(VehicleMod.BackWheels));
            VEHICLE_MOD_42 = config.GetValue<int>(section, "VEHICLE_MOD_42", 0);     

            // The colour combination is an int property stored under the VEHICLE_EXTRA_COLOURS
            // key, with fallback 0.
            config.SetValue<int>(section, "VEHICLE_EXTRA_COLOURS", closestCharVehicle.ColorCombination);
            VEHICLE_EXTRA_COLOURS = config.GetValue<int>(section, "VEHICLE_EXTRA_COLOURS", 0);

            config.SetValue<VehicleColor>(section, "VEHICLE_MOD_PEARLESCENT_COLOR", closestCharVehicle.PearlescentColor);
            // Pearlescent, primary and secondary colours share the fallback MetallicFrostWhite.
            // Dashboard and trim colours below fall back to MatteBlack instead.
            VEHICLE_MOD_PEARLESCENT_COLOR = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite);

            config.SetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_1", closestCharVehicle.PrimaryColor);
            VEHICLE_MOD_COLOR_1 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite);

            config.SetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_2", closestCharVehicle.SecondaryColor);
            VEHICLE_MOD_COLOR_2 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite);

            config.SetValue<VehicleColor>(section, "VEHICLE_DASHBOARD_COLOUR", closestCharVehicle.DashboardColor);
            VEHICLE_DASHBOARD_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_DASHBOARD_COLOUR", VehicleColor.MatteBlack);

            config.SetValue<VehicleColor>(section, "VEHICLE_TRIM_COLOUR", closestCharVehicle.TrimColor);
            VEHICLE_TRIM_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_TRIM_COLOUR", VehicleColor.MatteBlack);

            // The mod kit comes from a native call, not a Vehicle property; it is stored as an int
            // with fallback 0.
            config.SetValue<int>(section, "VEHICLE_MOD_KIT", Function.Call<int>(Hash._GET_VEHICLE_MOD_KIT, closestCharVehicle));
            VEHICLE_MOD_KIT = config.GetValue<int>(section, "VEHICLE_MOD_KIT", 0);

            // The toggle mods turbo, xenon headlights and tire smoke are saved as separate
            // booleans; each is false if its key is missing.
            config.SetValue<bool>(section, "VEHICLE_TURBO", closestCharVehicle.IsToggleModOn(VehicleToggleMod.Turbo));
            VEHICLE_TURBO = config.GetValue<bool>(section, "VEHICLE_TURBO", false);

            config.SetValue<bool>(section, "VEHICLE_XENON", closestCharVehicle.IsToggleModOn(VehicleToggleMod.XenonHeadlights));
            VEHICLE_XENON = config.GetValue<bool>(section, "VEHICLE_XENON", false);

            config.SetValue<bool>(section, "VEHICLE_TIRESMOKE", closestCharVehicle.IsToggleModOn(VehicleToggleMod.TireSmoke));
            VEHICLE_TIRESMOKE = config.GetValue<bool>(section, "VEHICLE_TIRESMOKE", false);

            config.SetValue<Color>(section, "VEHICLE_TIRESMOKE_COLOR", closestCharVehicle.TireSmokeColor);
            // The tire smoke colour is stored as a System.Drawing.Color and falls back to
            // Color.Wheat. The neon colour further down uses the same fallback.
            VEHICLE_TIRESMOKE_COLOR = config.GetValue<Color>(section, "VEHICLE_TIRESMOKE_COLOR", Color.Wheat);
           
            config.SetValue<bool>(section, "VEHICLE_ALARM", closestCharVehicle.AlarmActive);
            VEHICLE_ALARM = config.GetValue<bool>(section, "VEHICLE_ALARM", false);

            config.SetValue<VehicleLockStatus>(section, "VEHICLE_DOORS_LOCK", closestCharVehicle.LockStatus);
            // The lock status falls back to None, and so does the window tint below.
            VEHICLE_DOORS_LOCK = config.GetValue<VehicleLockStatus>(section, "VEHICLE_DOORS_LOCK", VehicleLockStatus.None);

            // Each of the four neon sides gets its own on/off flag, but a single shared neon
            // colour is saved at key VEHICLE_NEON_LIGHTS_COLOUR.
            config.SetValue<bool>(section, "VEHICLE_NEON_BACK", closestCharVehicle.IsNeonLightsOn(VehicleNeonLight.Back));
            VEHICLE_NEON_BACK = config.GetValue<bool>(section, "VEHICLE_NEON_BACK", false);

            config.SetValue<bool>(section, "VEHICLE_NEON_FRONT", closestCharVehicle.IsNeonLightsOn(VehicleNeonLight.Front));
            VEHICLE_NEON_FRONT = config.GetValue<bool>(section, "VEHICLE_NEON_FRONT", false);

            config.SetValue<bool>(section, "VEHICLE_NEON_LEFT", closestCharVehicle.IsNeonLightsOn(VehicleNeonLight.Left));
            VEHICLE_NEON_LEFT = config.GetValue<bool>(section, "VEHICLE_NEON_LEFT", false);

            config.SetValue<bool>(section, "VEHICLE_NEON_RIGHT", closestCharVehicle.IsNeonLightsOn(VehicleNeonLight.Right));
            VEHICLE_NEON_RIGHT = config.GetValue<bool>(section, "VEHICLE_NEON_RIGHT", false);

            config.SetValue<Color>(section, "VEHICLE_NEON_LIGHTS_COLOUR", closestCharVehicle.NeonLightsColor);
            VEHICLE_NEON_LIGHTS_COLOUR = config.GetValue<Color>(section, "VEHICLE_NEON_LIGHTS_COLOUR", Color.Wheat);

            config.SetValue<VehicleWindowTint>(section, "VEHICLE_WINDOW_TINT", closestCharVehicle.WindowTint);
            VEHICLE_WINDOW_TINT = config.GetValue<VehicleWindowTint>(section, "VEHICLE_WINDOW_TINT", VehicleWindowTint.None);

            config.SetValue<float>(section, "VEHICLE_ENGINE_HEALTH", closestCharVehicle.EngineHealth);
            // Engine and body health are stored as floats. Both fall back to 800 if the key is not
            // found on read-back.
            VEHICLE_ENGINE_HEALTH = config.GetValue<float>(section, "VEHICLE_ENGINE_HEALTH", 800); 

            config.SetValue<float>(section, "VEHICLE_BODY_HEALTH", closestCharVehicle.BodyHealth);
            VEHICLE_BODY_HEALTH = config.GetValue<float>(section, "VEHICLE_BODY_HEALTH", 800);
        
            // Damage flags for headlights and bumpers are stored as true when the part is broken
            // or broken off.
            config.SetValue<bool>(section, "VEHICLE_LEFT_HEADLIGHT", closestCharVehicle.LeftHeadLightBroken);
            VEHICLE_LEFT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_LEFT_HEADLIGHT", false);

            config.SetValue<bool>(section, "VEHICLE_RIGHT_HEADLIGHT", closestCharVehicle.RightHeadLightBroken);
            VEHICLE_RIGHT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_RIGHT_HEADLIGHT", false);

            config.SetValue<bool>(section, "VEHICLE_FRONT_BUMPER", closestCharVehicle.IsFrontBumperBrokenOff);
            VEHICLE_FRONT_BUMPER = config.GetValue<bool>(section, "VEHICLE_FRONT_BUMPER", false);

            config.SetValue<bool>(section, "VEHICLE_REAR_BUMPER", closestCharVehicle.IsRearBumperBrokenOff);
            VEHICLE_REAR_BUMPER = config.GetValue<bool>(section, "VEHICLE_REAR_BUMPER", false);
                   
            // Window flags record IS_VEHICLE_WINDOW_INTACT, so true means intact. The index passed
            // differs from the key order: LEFT uses 1, RIGHT uses 0, LEFT_REAR uses 3 and
            // RIGHT_REAR uses 2. Keep this mapping unchanged for saved slots to stay consistent.
            config.SetValue<bool>(section, "VEHICLE_LEFT_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, closestCharVehicle, 1));
            VEHICLE_LEFT_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_WINDOW", false);

            config.SetValue<bool>(section, "VEHICLE_RIGHT_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, closestCharVehicle, 0));
            VEHICLE_RIGHT_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_WINDOW", false);

            config.SetValue<bool>(section, "VEHICLE_LEFT_REAR_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, closestCharVehicle, 3));
            VEHICLE_LEFT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_REAR_WINDOW", false);

            config.SetValue<bool>(section, "VEHICLE_RIGHT_REAR_WINDOW", Function.Call<bool>(Hash.IS_VEHICLE_WINDOW_INTACT, closestCharVehicle, 2));
            VEHICLE_RIGHT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_REAR_WINDOW", false);


            // Engine-running and lights-on states are saved as live booleans, separate from any
            // damage state.
            config.SetValue<bool>(section, "VEHICLE_ENGINE_STAT", closestCharVehicle.EngineRunning);
            VEHICLE_ENGINE_STAT = config.GetValue<bool>(section, "VEHICLE_ENGINE_STAT", false);

            config.SetValue<bool>(section, "VEHICLE_HEADLIGHTS_STAT", closestCharVehicle.LightsOn);
            VEHICLE_HEADLIGHTS_STAT = config.GetValue<bool>(section, "VEHICLE_HEADLIGHTS_STAT", false);

            config.SetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle));
            // Plate text is fetched by native and stored as a string. The plate style index below
            // is a separate int key with fallback 0.
            VEHICLE_NUMBER_PLATE_TEXT = config.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "");

            config.SetValue<int>(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", Function.Call<int>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT_INDEX, closestCharVehicle));
            VEHICLE_NUMBER_PLATE_TEXT_INDEX = config.GetValue<int>(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", 0);

            config.SetValue<float>(section, "VEHICLE_DIRT_LEVEL", closestCharVehicle.DirtLevel);
            // Dirt level is a float with fallback 0.
            VEHICLE_DIRT_LEVEL = config.GetValue<float>(section, "VEHICLE_DIRT_LEVEL", 0);
   
            //position
            config.SetValue<float>(section, "VEHICLE_POSITION_X", closestCharVehicle.Position.X);
            // Position is saved as three separate float keys, and each one reads
            // closestCharVehicle.Position again. X, Y and Z therefore come from three reads of the
            // property rather than from one stored vector.
            VEHICLE_POSITION_X = config.GetValue<float>(section, "VEHICLE_POSITION_X", 0);

            config.SetValue<float>(section, "VEHICLE_POSITION_Y", closestCharVehicle.Position.Y);
            VEHICLE_POSITION_Y = config.GetValue<float>(section, "VEHICLE_POSITION_Y", 0);

            config.SetValue<float>(section, "VEHICLE_POSITION_Z", closestCharVehicle.Position.Z);
            VEHICLE_POSITION_Z = config.GetValue<float>(section, "VEHICLE_POSITION_Z", 0);

            config.SetValue<float>(section, "VEHICLE_ROTATION_X", closestCharVehicle.Rotation.X);
            // Rotation follows the same three-key pattern as position, with every axis falling
            // back to 0.
            VEHICLE_ROTATION_X = config.GetValue<float>(section, "VEHICLE_ROTATION_X", 0);

            config.SetValue<float>(section, "VEHICLE_ROTATION_Y", closestCharVehicle.Rotation.Y);
            VEHICLE_ROTATION_Y = config.GetValue<float>(section, "VEHICLE_ROTATION_Y", 0);

            config.SetValue<float>(section, "VEHICLE_ROTATION_Z", closestCharVehicle.Rotation.Z);
            VEHICLE_ROTATION_Z = config.GetValue<float>(section, "VEHICLE_ROTATION_Z", 0);




            //doors
            config.SetValue<bool>(section, "VEHICLE_LEFT_DOOR", closestCharVehicle.IsDoorBroken(VehicleDoor.FrontLeftDoor));
            // These six flags record whether each door, the hood (key VEHICLE_BONNET) and the
            // trunk are broken. The "_OPEN" keys further down hold a separate open state for the
            // same six parts.
            VEHICLE_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR", false);

            config.SetValue<bool>(section, "VEHICLE_RIGHT_DOOR", closestCharVehicle.IsDoorBroken(VehicleDoor.FrontRightDoor));
            VEHICLE_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR", false);

            config.SetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR", closestCharVehicle.IsDoorBroken(VehicleDoor.BackLeftDoor));
            VEHICLE_REAR_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR", false);

            config.SetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR", closestCharVehicle.IsDoorBroken(VehicleDoor.BackRightDoor));
            VEHICLE_REAR_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR", false);

            config.SetValue<bool>(section, "VEHICLE_BONNET", closestCharVehicle.IsDoorBroken(VehicleDoor.Hood));
            VEHICLE_BONNET = config.GetValue<bool>(section, "VEHICLE_BONNET", false);

            config.SetValue<bool>(section, "VEHICLE_TRUNK", closestCharVehicle.IsDoorBroken(VehicleDoor.Trunk));
            VEHICLE_TRUNK = config.GetValue<bool>(section, "VEHICLE_TRUNK", false);

            //doors -open
            config.SetValue<bool>(section, "VEHICLE_LEFT_DOOR_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.FrontLeftDoor));
            // Open state is kept apart from broken state, so one door can have both flags set to
            // true independently.
            VEHICLE_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR_OPEN", false);

            config.SetValue<bool>(section, "VEHICLE_RIGHT_DOOR_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.FrontRightDoor));
            VEHICLE_RIGHT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR_OPEN", false);

            config.SetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.BackLeftDoor));
            VEHICLE_REAR_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", false);

            config.SetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.BackRightDoor));
            VEHICLE_REAR_RIGHT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", false);

            config.SetValue<bool>(section, "VEHICLE_BONNET_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.Hood));
            VEHICLE_BONNET_OPEN = config.GetValue<bool>(section, "VEHICLE_BONNET_OPEN", false);

            config.SetValue<bool>(section, "VEHICLE_TRUNK_OPEN", closestCharVehicle.IsDoorOpen(VehicleDoor.Trunk));
            VEHICLE_TRUNK_OPEN = config.GetValue<bool>(section, "VEHICLE_TRUNK_OPEN", false);

            //tires
            config.SetValue<bool>(section, "VEHICLE_TIRE_1", closestCharVehicle.IsTireBurst(0));
            // The tire keys do not follow the burst index in order. Keys 1 to 6 store IsTireBurst
            // with indices 0, 1, 4, 5, 2 and 3. For example, VEHICLE_TIRE_3 holds the result for
            // index 4 and VEHICLE_TIRE_5 the result for index 2.
            VEHICLE_TIRE_1 = config.GetValue<bool>(section, "VEHICLE_TIRE_1", false);

            config.SetValue<bool>(section, "VEHICLE_TIRE_2", closestCharVehicle.IsTireBurst(1));
            VEHICLE_TIRE_2 = config.GetValue<bool>(section, "VEHICLE_TIRE_2", false);

            config.SetValue<bool>(section, "VEHICLE_TIRE_3", closestCharVehicle.IsTireBurst(4));
            VEHICLE_TIRE_3 = config.GetValue<bool>(section, "VEHICLE_TIRE_3", false);

            config.SetValue<bool>(section, "VEHICLE_TIRE_4", closestCharVehicle.IsTireBurst(5));
            VEHICLE_TIRE_4 = config.GetValue<bool>(section, "VEHICLE_TIRE_4", false);

            config.SetValue<bool>(section, "VEHICLE_TIRE_5", closestCharVehicle.IsTireBurst(2));
            VEHICLE_TIRE_5 = config.GetValue<bool>(section, "VEHICLE_TIRE_5", false);

            config.SetValue<bool>(section, "VEHICLE_TIRE_6", closestCharVehicle.IsTireBurst(3));
            VEHICLE_TIRE_6 = config.GetValue<bool>(section, "VEHICLE_TIRE_6", false);


            //stolen
            config.SetValue<bool>(section, "VEHICLE_STOLEN", closestCharVehicle.IsStolen);
            // The stolen flag is copied straight from the IsStolen property, with fallback false.
            VEHICLE_STOLEN = config.GetValue<bool>(section, "VEHICLE_STOLEN", false);


            //fuel
            config.SetValue<float>(section, "VEHICLE_FUEL_LEVEL", closestCharVehicle.FuelLevel);
            // Fuel level is a float that falls back to 100 on read-back.
            VEHICLE_FUEL_LEVEL = config.GetValue<float>(section, "VEHICLE_FUEL_LEVEL", 100);

            //---BROKEN WINDSHIELD
            int windshield = Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, closestCharVehicle, "windscreen");
            // The stored value depends only on whether the model has a bone named "windscreen". An
            // index of -1 (no such bone) stores false, and any other index stores true. Both
            // branches read back with fallback true.
            if (windshield == -1)
            {
                config.SetValue<bool>(section, "VEHICLE_WINDSHIELD", false);
                VEHICLE_WINDSHIELD = config.GetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
            }
            else
            {
                config.SetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
                VEHICLE_WINDSHIELD = config.GetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
            }

            //---BROKEN REAR WINDSHIELD
            int rearWindshield = Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, closestCharVehicle, "windscreen_r");
            // The same bone check for "windscreen_r" is written to key VEHICLE_REAR_WINDOW. That
            // key is distinct from VEHICLE_LEFT_REAR_WINDOW and VEHICLE_RIGHT_REAR_WINDOW above.
            if (rearWindshield == -1)
            {
                config.SetValue<bool>(section, "VEHICLE_REAR_WINDOW", false);
                VEHICLE_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_REAR_WINDOW", true);
            }
            else
            {
                config.SetValue<bool>(section, "VEHICLE_REAR_WINDOW", true);
                VEHICLE_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_REAR_WINDOW", true);
            }

            // Save is called once, after every key for the slot has been set.
            config.Save();

            // The notification is built in order: set the text entry, add the string component,
            // attach the titled message, then draw it. The draw call shows whatever text was added
            // before it.
            Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "Personal Car");
            Function.Call(Hash._ADD_TEXT_COMPONENT_STRING, "SaveMyCar by Jordan Vale.");
            // The same CHAR_MP_MECHANIC name is passed twice as the picture arguments. "Personal
            // car" is the title, and the subtitle uses the ~g~ colour tag before its text.
            Function.Call(Hash._SET_NOTIFICATION_MESSAGE_CLAN_TAG_2, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Personal car", "~g~Successfully saved ", 1.00f, "", 4, 7);
            Function.Call(Hash._DRAW_NOTIFICATION, false, false);
            // The frontend sound plays unconditionally after the notification. It sounds on every
            // call, including when i fell outside 1 to 3.
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "FocusIn", "HintCamSounds");
        }
        
    }


 }
