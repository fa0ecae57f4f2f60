/*
 * Clears one of three saved-vehicle slots and the matching in-memory fields, then tells the
 * player. VehicleUnloadFunction picks the slot's settings object from its argument and runs
 * CharacterDetectionFunction. For every stored key it writes a reset value into the shared config
 * under section and reads it straight back into the field of the same name, so the fields match
 * what the settings now hold. Position and rotation are cleared only when the player is on foot.
 * After all the writes, the settings are saved once, a notification and a sound play, and
 * firstDetection is cleared when loadInt is 3.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System.Drawing;
using NAudio.Wave;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {
        // Method to reset settings
        void VehicleUnloadFunction(int i)
        {
            // The argument picks a slot: 1, 2 or 3 selects slot1, slot2 or slot3 as the target of
            // every write below. The checks are separate ifs, not else-ifs, but only one can
            // match. Any other value, such as 0 or 4, leaves config pointing at whatever settings
            // object it held before, so that earlier slot is the one that gets reset.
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

            // Runs after config is chosen and before the first write that uses section, so
            // whatever it sets up is in place before any key below is written.
            CharacterDetectionFunction();

            // Every key follows the same pattern: SetValue writes the reset value into the
            // settings, and GetValue reads it straight back into the field. The last argument of
            // GetValue is only the fallback used when the key cannot be read, so for most keys the
            // field ends up holding the value just written. Here the model field becomes hash 0.
            config.SetValue(section, "VEHICLE_MODEL", (VehicleHash)0);
            VEHICLE_MODEL = config.GetValue(section, "VEHICLE_MODEL", (VehicleHash)0);

            // The environmental effect scale is written as the int 0 and read back as a float, so
            // the field becomes 0f.
            config.SetValue(section, "VEHICLE_ENVEFF_SCALE", 0);
            VEHICLE_ENVEFF_SCALE = config.GetValue(section, "VEHICLE_ENVEFF_SCALE", 0f);

            // Each of the forty-two numbered mod keys is set to -1, which GTA treats as no mod
            // fitted, while the read-back fallback is 0. A new numbered mod key needs its own
            // write-and-read pair here, or its value survives a reset.
            config.SetValue(section, "VEHICLE_MOD_1", -1);
            VEHICLE_MOD_1 = config.GetValue(section, "VEHICLE_MOD_1", 0);

            config.SetValue(section, "VEHICLE_MOD_2", -1);
            VEHICLE_MOD_2 = config.GetValue(section, "VEHICLE_MOD_2", 0);

            config.SetValue(section, "VEHICLE_MOD_3", -1);
            VEHICLE_MOD_3 = config.GetValue(section, "VEHICLE_MOD_3", 0);

            config.SetValue(section, "VEHICLE_MOD_4", -1);
            VEHICLE_MOD_4 = config.GetValue(section, "VEHICLE_MOD_4", 0);

            config.SetValue(section, "VEHICLE_MOD_5", -1);
            VEHICLE_MOD_5 = config.GetValue(section, "VEHICLE_MOD_5", 0);

            config.SetValue(section, "VEHICLE_MOD_6", -1);
            VEHICLE_MOD_6 = config.GetValue(section, "VEHICLE_MOD_6", 0);

            config.SetValue(section, "VEHICLE_MOD_7", -1);
            VEHICLE_MOD_7 = config.GetValue(section, "VEHICLE_MOD_7", 0);

            config.SetValue(section, "VEHICLE_MOD_8", -1);
            VEHICLE_MOD_8 = config.GetValue(section, "VEHICLE_MOD_8", 0);

            config.SetValue(section, "VEHICLE_MOD_9", -1);
            VEHICLE_MOD_9 = config.GetValue(section, "VEHICLE_MOD_9", 0);

            config.SetValue(section, "VEHICLE_MOD_10", -1);
            VEHICLE_MOD_10 = config.GetValue(section, "VEHICLE_MOD_10", 0);

            config.SetValue(section, "VEHICLE_MOD_11", -1);
            VEHICLE_MOD_11 = config.GetValue(section, "VEHICLE_MOD_11", 0);

            config.SetValue(section, "VEHICLE_MOD_12", -1);
            VEHICLE_MOD_12 = config.GetValue(section, "VEHICLE_MOD_12", 0);

            config.SetValue(section, "VEHICLE_MOD_13", -1);
            VEHICLE_MOD_13 = config.GetValue(section, "VEHICLE_MOD_13", 0);

            config.SetValue(section, "VEHICLE_MOD_14", -1);
            VEHICLE_MOD_14 = config.GetValue(section, "VEHICLE_MOD_14", 0);

            config.SetValue(section, "VEHICLE_MOD_15", -1);
            VEHICLE_MOD_15 = config.GetValue(section, "VEHICLE_MOD_15", 0);

            config.SetValue(section, "VEHICLE_MOD_16", -1);
            VEHICLE_MOD_16 = config.GetValue(section, "VEHICLE_MOD_16", 0);

            config.SetValue(section, "VEHICLE_MOD_17", -1);
            VEHICLE_MOD_17 = config.GetValue(section, "VEHICLE_MOD_17", 0);

            config.SetValue(section, "VEHICLE_MOD_18", -1);
            VEHICLE_MOD_18 = config.GetValue(section, "VEHICLE_MOD_18", 0);

            config.SetValue(section, "VEHICLE_MOD_19", -1);
            VEHICLE_MOD_19 = config.GetValue(section, "VEHICLE_MOD_19", 0);

            config.SetValue(section, "VEHICLE_MOD_20", -1);
            VEHICLE_MOD_20 = config.GetValue(section, "VEHICLE_MOD_20", 0);

            config.SetValue(section, "VEHICLE_MOD_21", -1);
            VEHICLE_MOD_21 = config.GetValue(section, "VEHICLE_MOD_21", 0);

            config.SetValue(section, "VEHICLE_MOD_22", -1);
            VEHICLE_MOD_22 = config.GetValue(section, "VEHICLE_MOD_22", 0);

            config.SetValue(section, "VEHICLE_MOD_23", -1);
            VEHICLE_MOD_23 = config.GetValue(section, "VEHICLE_MOD_23", 0);

            config.SetValue(section, "VEHICLE_MOD_24", -1);
            VEHICLE_MOD_24 = config.GetValue(section, "VEHICLE_MOD_24", 0);

            config.SetValue(section, "VEHICLE_MOD_25", -1);
            VEHICLE_MOD_25 = config.GetValue(section, "VEHICLE_MOD_25", 0);

            config.SetValue(section, "VEHICLE_MOD_26", -1);
            VEHICLE_MOD_26 = config.GetValue(section, "VEHICLE_MOD_26", 0);

            config.SetValue(section, "VEHICLE_MOD_27", -1);
            VEHICLE_MOD_27 = config.GetValue(section, "VEHICLE_MOD_27", 0);

            config.SetValue(section, "VEHICLE_MOD_28", -1);
            VEHICLE_MOD_28 = config.GetValue(section, "VEHICLE_MOD_28", 0);

            config.SetValue(section, "VEHICLE_MOD_29", -1);
            VEHICLE_MOD_29 = config.GetValue(section, "VEHICLE_MOD_29", 0);

            config.SetValue(section, "VEHICLE_MOD_30", -1);
            VEHICLE_MOD_30 = config.GetValue(section, "VEHICLE_MOD_30", 0);

            config.SetValue(section, "VEHICLE_MOD_31", -1);
            VEHICLE_MOD_31 = config.GetValue(section, "VEHICLE_MOD_31", 0);

            config.SetValue(section, "VEHICLE_MOD_32", -1);
            VEHICLE_MOD_32 = config.GetValue(section, "VEHICLE_MOD_32", 0);

            config.SetValue(section, "VEHICLE_MOD_33", -1);
            VEHICLE_MOD_33 = config.GetValue(section, "VEHICLE_MOD_33", 0);

            config.SetValue(section, "VEHICLE_MOD_34", -1);
            VEHICLE_MOD_34 = config.GetValue(section, "VEHICLE_MOD_34", 0);

            config.SetValue(section, "VEHICLE_MOD_35", -1);
            VEHICLE_MOD_35 = config.GetValue(section, "VEHICLE_MOD_35", 0);

            config.SetValue(section, "VEHICLE_MOD_36", -1);
            VEHICLE_MOD_36 = config.GetValue(section, "VEHICLE_MOD_36", 0);

            config.SetValue(section, "VEHICLE_MOD_37", -1);
            VEHICLE_MOD_37 = config.GetValue(section, "VEHICLE_MOD_37", 0);

            config.SetValue(section, "VEHICLE_MOD_38", -1);
            VEHICLE_MOD_38 = config.GetValue(section, "VEHICLE_MOD_38", 0);

            config.SetValue(section, "VEHICLE_MOD_39", -1);
            VEHICLE_MOD_39 = config.GetValue(section, "VEHICLE_MOD_39", 0);

            config.SetValue(section, "VEHICLE_MOD_40", -1);
            VEHICLE_MOD_40 = config.GetValue(section, "VEHICLE_MOD_40", 0);

            config.SetValue(section, "VEHICLE_MOD_41", -1);
            VEHICLE_MOD_41 = config.GetValue(section, "VEHICLE_MOD_41", 0);

            config.SetValue(section, "VEHICLE_MOD_42", -1);
            VEHICLE_MOD_42 = config.GetValue(section, "VEHICLE_MOD_42", 0);

            // Extra colours use the same -1 reset as the mods.
            config.SetValue(section, "VEHICLE_EXTRA_COLOURS", -1);
            VEHICLE_EXTRA_COLOURS = config.GetValue(section, "VEHICLE_EXTRA_COLOURS", 0);

            // The pearlescent colour and both main colours are reset to MetallicFrostWhite and use
            // that same value as the fallback. The field therefore holds that colour whether or
            // not the read succeeds.
            config.SetValue(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite);
            VEHICLE_MOD_PEARLESCENT_COLOR = config.GetValue(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite);

            config.SetValue(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite);
            VEHICLE_MOD_COLOR_1 = config.GetValue(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite);

            config.SetValue(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite);
            VEHICLE_MOD_COLOR_2 = config.GetValue(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite);

            // Dashboard and trim colours are written as MetallicFrostWhite, with MatteBlack given
            // as the read-back fallback.
            config.SetValue(section, "VEHICLE_DASHBOARD_COLOUR", VehicleColor.MetallicFrostWhite);
            VEHICLE_DASHBOARD_COLOUR = config.GetValue(section, "VEHICLE_DASHBOARD_COLOUR", VehicleColor.MatteBlack);

            config.SetValue(section, "VEHICLE_TRIM_COLOUR", VehicleColor.MetallicFrostWhite);
            VEHICLE_TRIM_COLOUR = config.GetValue(section, "VEHICLE_TRIM_COLOUR", VehicleColor.MatteBlack);

            // The mod kit goes back to 0. The turbo, xenon, tyre smoke and alarm switches below
            // are all turned off.
            config.SetValue(section, "VEHICLE_MOD_KIT", 0);
            VEHICLE_MOD_KIT = config.GetValue(section, "VEHICLE_MOD_KIT", 0);

            config.SetValue(section, "VEHICLE_TURBO", false);
            VEHICLE_TURBO = config.GetValue(section, "VEHICLE_TURBO", false);

            config.SetValue(section, "VEHICLE_XENON", false);
            VEHICLE_XENON = config.GetValue(section, "VEHICLE_XENON", false);

            config.SetValue(section, "VEHICLE_TIRESMOKE", false);
            VEHICLE_TIRESMOKE = config.GetValue(section, "VEHICLE_TIRESMOKE", false);

            config.SetValue(section, "VEHICLE_TIRESMOKE_COLOR", "empty");
            VEHICLE_TIRESMOKE_COLOR = config.GetValue(section, "VEHICLE_TIRESMOKE_COLOR", Color.Wheat);

            config.SetValue(section, "VEHICLE_ALARM", false);
            VEHICLE_ALARM = config.GetValue(section, "VEHICLE_ALARM", false);

            // The lock status is reset to None, which is also the read-back default.
            config.SetValue(section, "VEHICLE_DOORS_LOCK", VehicleLockStatus.None);
            VEHICLE_DOORS_LOCK = config.GetValue(section, "VEHICLE_DOORS_LOCK", VehicleLockStatus.None);

            // All four neon sides are switched off. The neon colour is reset to Wheat, with Wheat
            // also as the fallback.
            config.SetValue(section, "VEHICLE_NEON_BACK", false);
            VEHICLE_NEON_BACK = config.GetValue(section, "VEHICLE_NEON_BACK", false);

            config.SetValue(section, "VEHICLE_NEON_FRONT", false);
            VEHICLE_NEON_FRONT = config.GetValue(section, "VEHICLE_NEON_FRONT", false);

            config.SetValue(section, "VEHICLE_NEON_LEFT", false);
            VEHICLE_NEON_LEFT = config.GetValue(section, "VEHICLE_NEON_LEFT", false);

            config.SetValue(section, "VEHICLE_NEON_RIGHT", false);
            VEHICLE_NEON_RIGHT = config.GetValue(section, "VEHICLE_NEON_RIGHT", false);

            config.SetValue(section, "VEHICLE_NEON_LIGHTS_COLOUR", Color.Wheat);
            VEHICLE_NEON_LIGHTS_COLOUR = config.GetValue(section, "VEHICLE_NEON_LIGHTS_COLOUR", Color.Wheat);

            // The window tint goes back to the None value of VehicleWindowTint.
            config.SetValue(section, "VEHICLE_WINDOW_TINT", VehicleWindowTint.None);
            VEHICLE_WINDOW_TINT = config.GetValue(section, "VEHICLE_WINDOW_TINT", VehicleWindowTint.None);

            // Engine and body health are written as 0. The 800f fallback is only used if the
            // stored value cannot be read back as a float.
            config.SetValue(section, "VEHICLE_ENGINE_HEALTH", 0);
            VEHICLE_ENGINE_HEALTH = config.GetValue(section, "VEHICLE_ENGINE_HEALTH", 800f);

            config.SetValue(section, "VEHICLE_BODY_HEALTH", 0);
            VEHICLE_BODY_HEALTH = config.GetValue(section, "VEHICLE_BODY_HEALTH", 800f);

            // The headlight, bumper and side-window flags below are all reset to false.
            config.SetValue(section, "VEHICLE_LEFT_HEADLIGHT", false);
            VEHICLE_LEFT_HEADLIGHT = config.GetValue(section, "VEHICLE_LEFT_HEADLIGHT", false);

            config.SetValue(section, "VEHICLE_RIGHT_HEADLIGHT", false);
            VEHICLE_RIGHT_HEADLIGHT = config.GetValue(section, "VEHICLE_RIGHT_HEADLIGHT", false);

            config.SetValue(section, "VEHICLE_FRONT_BUMPER", false);
            VEHICLE_FRONT_BUMPER = config.GetValue(section, "VEHICLE_FRONT_BUMPER", false);

            config.SetValue(section, "VEHICLE_REAR_BUMPER", false);
            VEHICLE_REAR_BUMPER = config.GetValue(section, "VEHICLE_REAR_BUMPER", false);

            config.SetValue(section, "VEHICLE_LEFT_WINDOW", false);
            VEHICLE_LEFT_WINDOW = config.GetValue(section, "VEHICLE_LEFT_WINDOW", false);

            config.SetValue(section, "VEHICLE_RIGHT_WINDOW", false);
            VEHICLE_RIGHT_WINDOW = config.GetValue(section, "VEHICLE_RIGHT_WINDOW", false);

            config.SetValue(section, "VEHICLE_LEFT_REAR_WINDOW", false);
            VEHICLE_LEFT_REAR_WINDOW = config.GetValue(section, "VEHICLE_LEFT_REAR_WINDOW", false);

            config.SetValue(section, "VEHICLE_RIGHT_REAR_WINDOW", false);
            VEHICLE_RIGHT_REAR_WINDOW = config.GetValue(section, "VEHICLE_RIGHT_REAR_WINDOW", false);

            // The engine-running and headlights-on flags are cleared, so nothing about the last
            // driving state remains in the slot.
            config.SetValue(section, "VEHICLE_ENGINE_STAT", false);
            VEHICLE_ENGINE_STAT = config.GetValue(section, "VEHICLE_ENGINE_STAT", false);

            config.SetValue(section, "VEHICLE_HEADLIGHTS_STAT", false);
            VEHICLE_HEADLIGHTS_STAT = config.GetValue(section, "VEHICLE_HEADLIGHTS_STAT", false);

            // The plate text is written as the number 0 and read back as a string, with an empty
            // string as the fallback.
            config.SetValue(section, "VEHICLE_NUMBER_PLATE_TEXT", 0);
            VEHICLE_NUMBER_PLATE_TEXT = config.GetValue(section, "VEHICLE_NUMBER_PLATE_TEXT", "");

            // The plate style index is reset to -1, with 0 as the fallback.
            config.SetValue(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", -1);
            VEHICLE_NUMBER_PLATE_TEXT_INDEX = config.GetValue(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", 0);

            // The dirt level goes to 0 and is read back as 0f.
            config.SetValue(section, "VEHICLE_DIRT_LEVEL", 0);
            VEHICLE_DIRT_LEVEL = config.GetValue(section, "VEHICLE_DIRT_LEVEL", 0f);

            // Saved position and rotation are cleared only while the player is not sitting in a
            // vehicle. When the player is seated, the six coordinate keys and their fields keep
            // their values and are still written out by the save below.
            if (!Game.Player.Character.IsSittingInVehicle())
            {
                // Position X, Y and Z are written as the int 0 and read back as floats, so each
                // field becomes 0f.
                config.SetValue(section, "VEHICLE_POSITION_X", 0);
                VEHICLE_POSITION_X = config.GetValue(section, "VEHICLE_POSITION_X", 0f);

                config.SetValue(section, "VEHICLE_POSITION_Y", 0);
                VEHICLE_POSITION_Y = config.GetValue(section, "VEHICLE_POSITION_Y", 0f);

                config.SetValue(section, "VEHICLE_POSITION_Z", 0);
                VEHICLE_POSITION_Z = config.GetValue(section, "VEHICLE_POSITION_Z", 0f);

                // Rotation on all three axes is reset the same way as the position.
                config.SetValue(section, "VEHICLE_ROTATION_X", 0);
                VEHICLE_ROTATION_X = config.GetValue(section, "VEHICLE_ROTATION_X", 0f);

                config.SetValue(section, "VEHICLE_ROTATION_Y", 0);
                VEHICLE_ROTATION_Y = config.GetValue(section, "VEHICLE_ROTATION_Y", 0f);

                config.SetValue(section, "VEHICLE_ROTATION_Z", 0);
                VEHICLE_ROTATION_Z = config.GetValue(section, "VEHICLE_ROTATION_Z", 0f);
            }

            // The door, bonnet and trunk keys are written as 0 and read back as bools, with false
            // as the fallback.
            config.SetValue(section, "VEHICLE_LEFT_DOOR", 0);
            VEHICLE_LEFT_DOOR = config.GetValue(section, "VEHICLE_LEFT_DOOR", false);

            config.SetValue(section, "VEHICLE_RIGHT_DOOR", 0);
            VEHICLE_RIGHT_DOOR = config.GetValue(section, "VEHICLE_RIGHT_DOOR", false);

            config.SetValue(section, "VEHICLE_REAR_LEFT_DOOR", 0);
            VEHICLE_REAR_LEFT_DOOR = config.GetValue(section, "VEHICLE_REAR_LEFT_DOOR", false);

            config.SetValue(section, "VEHICLE_REAR_RIGHT_DOOR", 0);
            VEHICLE_REAR_RIGHT_DOOR = config.GetValue(section, "VEHICLE_REAR_RIGHT_DOOR", false);

            config.SetValue(section, "VEHICLE_BONNET", 0);
            VEHICLE_BONNET = config.GetValue(section, "VEHICLE_BONNET", false);

            config.SetValue(section, "VEHICLE_TRUNK", 0);
            VEHICLE_TRUNK = config.GetValue(section, "VEHICLE_TRUNK", false);

            // The open-state keys for the same six parts are reset the same way as the presence
            // keys above.
            config.SetValue(section, "VEHICLE_LEFT_DOOR_OPEN", 0);
            VEHICLE_LEFT_DOOR_OPEN = config.GetValue(section, "VEHICLE_LEFT_DOOR_OPEN", false);

            config.SetValue(section, "VEHICLE_RIGHT_DOOR_OPEN", 0);
            VEHICLE_RIGHT_DOOR_OPEN = config.GetValue(section, "VEHICLE_RIGHT_DOOR_OPEN", false);

            config.SetValue(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", 0);
            VEHICLE_REAR_LEFT_DOOR_OPEN = config.GetValue(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", false);

            config.SetValue(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", 0);
            VEHICLE_REAR_RIGHT_DOOR_OPEN = config.GetValue(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", false);

            config.SetValue(section, "VEHICLE_BONNET_OPEN", 0);
            VEHICLE_BONNET_OPEN = config.GetValue(section, "VEHICLE_BONNET_OPEN", false);

            config.SetValue(section, "VEHICLE_TRUNK_OPEN", 0);
            VEHICLE_TRUNK_OPEN = config.GetValue(section, "VEHICLE_TRUNK_OPEN", false);

            // The six tyre flags, keys 1 to 6, are each reset to false.
            config.SetValue(section, "VEHICLE_TIRE_1", false);
            VEHICLE_TIRE_1 = config.GetValue(section, "VEHICLE_TIRE_1", false);

            config.SetValue(section, "VEHICLE_TIRE_2", false);
            VEHICLE_TIRE_2 = config.GetValue(section, "VEHICLE_TIRE_2", false);

            config.SetValue(section, "VEHICLE_TIRE_3", false);
            VEHICLE_TIRE_3 = config.GetValue(section, "VEHICLE_TIRE_3", false);

            config.SetValue(section, "VEHICLE_TIRE_4", false);
            VEHICLE_TIRE_4 = config.GetValue(section, "VEHICLE_TIRE_4", false);

            config.SetValue(section, "VEHICLE_TIRE_5", false);
            VEHICLE_TIRE_5 = config.GetValue(section, "VEHICLE_TIRE_5", false);

            config.SetValue(section, "VEHICLE_TIRE_6", false);
            VEHICLE_TIRE_6 = config.GetValue(section, "VEHICLE_TIRE_6", false);

            // The stolen flag is cleared.
            config.SetValue(section, "VEHICLE_STOLEN", false);
            VEHICLE_STOLEN = config.GetValue(section, "VEHICLE_STOLEN", false);

            // Fuel is written as 0f. The 100f is only the fallback for a failed read.
            config.SetValue(section, "VEHICLE_FUEL_LEVEL", 0f);
            VEHICLE_FUEL_LEVEL = config.GetValue(section, "VEHICLE_FUEL_LEVEL", 100f);

            // This resets the stored distance for the slot; the slot's km_counter field is left
            // as it is.
            config.SetValue(section, "VEHICLE_KM_COUNTER", 0);
            VEHICLE_KM_COUNTER = config.GetValue(section, "VEHICLE_KM_COUNTER", 0);

            // The windshield and rear-window flags are reset to true, unlike the other part flags,
            // which go to false.
            config.SetValue(section, "VEHICLE_WINDSHIELD", true);
            VEHICLE_WINDSHIELD = config.GetValue(section, "VEHICLE_WINDSHIELD", true);

            config.SetValue(section, "VEHICLE_REAR_WINDOW", true);
            VEHICLE_REAR_WINDOW = config.GetValue(section, "VEHICLE_REAR_WINDOW", true);

            //Save the settings
            config.Save();

            //Display UI notification
            Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "Personal Car");
            // The component string is the notification body. The clan-tag call below adds the
            // CHAR_MP_MECHANIC picture, the "Personal car" title and a subtitle that uses the ~g~
            // and ~r~ codes for green and red text.
            Function.Call(Hash._ADD_TEXT_COMPONENT_STRING, "SaveMyCar by Corwin.");
            Function.Call(Hash._SET_NOTIFICATION_MESSAGE_CLAN_TAG_2, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Personal car", "~g~Successfully ~r~deleted ", 1f, "", 4, 7);
            // Draws the notification built by the three calls above. Those calls run in a fixed
            // order: the text entry first, then the component, then the message.
            Function.Call(Hash._DRAW_NOTIFICATION, false, false);
            // Plays a frontend sound with -1 as the sound id, so no sound handle is kept.
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "FocusIn", "HintCamSounds");

            // firstDetection is cleared only when loadInt equals 3. For any other value of
            // loadInt, it keeps whatever value it had.
            if (loadInt == 3)
                firstDetection = false;
        }
    }
}
