/*
 * Rebuilds a saved personal car from one of three config slots, and toggles which nearby car a
 * slot holds. VehicleLoadFunction points the shared config field at slot1, slot2 or slot3 and
 * checks for a non-zero VEHICLE_MODEL. It spawns the car if the slot's PersonalVehicle field is
 * empty, or reuses the existing car, then applies every stored key to it through the shared
 * VEHICLE_* fields. WriteVehicleData compares the slot's car with closestCharVehicle. A different
 * car is locked, alarmed and saved into the slot; the same car is released and the slot is
 * unloaded. The loading1–3 flags are raised while a load is in progress and cleared at its end.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using NAudio.Wave;
using NAudio.CoreAudioApi;
using System.Drawing;
using System.Reflection.Emit;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {
		void VehicleLoadFunction(int i)
		{
			// Holds the slot's km counter so it can be stored back in the same slot at the end of
			// a load.
			float km_counter_tmp = 0;
			// The car that every setter below acts on; it starts as the slot's current car, and
			// null means a spawn is needed.
			Vehicle tempvehicle = null;
			// Raw model hash used for the model request; it stays 0 unless the slot passed both
			// VEHICLE_MODEL checks.
			uint tempmodel = 0;
			// Runs on every call, before any slot is selected, whether or not the slot turns out
			// to be filled.
			CharacterDetectionFunction();
			// The three slot blocks are identical except for which fields they use; each one
			// repoints the shared config, so the reads below use this slot.
			if (i == 1)
			{
				tempvehicle = PersonalVehicle1;
				// The config field is shared, so after this call it keeps pointing at this slot.
				config = slot1;
				// The slot counts as filled only when the key exists and the model is not 0. Only
				// then is the loading flag set; in any other case nothing is spawned.
				if (config.GetValue(section, "VEHICLE_MODEL") != null)
				{
					if (config.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
					{
				loading1 = true;
				tempmodel = config.GetValue<uint>(section, "VEHICLE_MODEL", 0);
							}
				}
				// Copied even when the slot is empty; it is written back only on the success path
				// at the end.
				km_counter_tmp = km_counter1;
		}
			if (i == 2)
			{
				tempvehicle = PersonalVehicle2;
				config = slot2;
				if (config.GetValue(section, "VEHICLE_MODEL") != null)
				{
					if (config.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
					{
						loading2 = true;
						tempmodel = config.GetValue<uint>(section, "VEHICLE_MODEL", 0);
					}
				}
				km_counter_tmp = km_counter2;
			}
			if (i == 3)
			{
				tempvehicle = PersonalVehicle3;
				config = slot3;
				if (config.GetValue(section, "VEHICLE_MODEL") != null)
				{
					if (config.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
					{
						loading3 = true;
						tempmodel = config.GetValue<uint>(section, "VEHICLE_MODEL", 0);
					}
				}
				km_counter_tmp = km_counter3;
			}
			// Repeats the slot check against the config chosen above, so an empty or zero-model
			// slot skips spawning and all setters.
			if (config.GetValue(section, "VEHICLE_MODEL") != null)
			{
				if (config.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
				{
					// A null field means there is no live car for this slot yet, so one is created
					// from the saved transform.
					if (tempvehicle == null) //SPAWN ENTITY
					{
					// Missing position keys default to 0. For example, X=100, Y=-50, Z=30 with
					// ROTATION_Z=90 gives a car at (100, -50, 30) facing heading 90.
					VEHICLE_POSITION_X = config.GetValue<float>(section, "VEHICLE_POSITION_X", 0);
					VEHICLE_POSITION_Y = config.GetValue<float>(section, "VEHICLE_POSITION_Y", 0);
					VEHICLE_POSITION_Z = config.GetValue<float>(section, "VEHICLE_POSITION_Z", 0);
					VEHICLE_ROTATION_X = config.GetValue<float>(section, "VEHICLE_ROTATION_X", 0);
					VEHICLE_ROTATION_Y = config.GetValue<float>(section, "VEHICLE_ROTATION_Y", 0);
					VEHICLE_ROTATION_Z = config.GetValue<float>(section, "VEHICLE_ROTATION_Z", 0);
					// The same uint as tempmodel, cast to the enum that World.CreateVehicle takes.
					VEHICLE_MODEL = (GTA.Native.VehicleHash)config.GetValue<uint>(section, "VEHICLE_MODEL", 0);
					var vehicleposition = new Vector3(VEHICLE_POSITION_X, VEHICLE_POSITION_Y, VEHICLE_POSITION_Z);
					// The model must be loaded before CreateVehicle can use it.
					Function.Call(Hash.REQUEST_MODEL, tempmodel);
					// Wait yields the script in 10 ms steps, and the loop exits only once the
					// model reports loaded.
					while (!Function.Call<bool>(Hash.HAS_MODEL_LOADED, tempmodel))
							Wait(10);
					// Only ROTATION_Z is used, as the heading; the X and Y rotation values are
					// read into fields but not applied here.
					tempvehicle = World.CreateVehicle(VEHICLE_MODEL, vehicleposition, VEHICLE_ROTATION_Z);
					// SET_MODEL_AS_NO_LONGER_NEEDED: the spawned car keeps its model; the request
					// is let go.
					Function.Call((Hash)0xE532F5D78798DAAB, tempmodel);
					// The new car is stored in the slot at once, so a later call for the same slot
					// takes the reuse branch.
					if (i == 1){ PersonalVehicle1 = tempvehicle;}
					if (i == 2){ PersonalVehicle2 = tempvehicle;}
					if (i == 3){ PersonalVehicle3 = tempvehicle;}
				}
				else
				{
					// Reuse branch: the live car gets all of the saved state below applied again.
					if (i == 1) { tempvehicle = PersonalVehicle1; }
					if (i == 2) { tempvehicle = PersonalVehicle2; }
					if (i == 3) { tempvehicle = PersonalVehicle3; }
				}
					// Each step from here on runs for both spawned and reused cars.
					Function.Call(Hash.SET_VEHICLE_ON_GROUND_PROPERLY, tempvehicle);
					Function.Call(Hash.SET_ENTITY_AS_MISSION_ENTITY, tempvehicle, true, true);
					// Persistent and mission-entity status keep the game from removing the car on
					// its own.
					tempvehicle.IsPersistent = true;
					// Dirt and environment-effect scale default to 0 when their keys are missing.
					VEHICLE_DIRT_LEVEL = config.GetValue<float>(section, "VEHICLE_DIRT_LEVEL", 0);
					Function.Call(Hash.SET_VEHICLE_DIRT_LEVEL, tempvehicle, VEHICLE_DIRT_LEVEL);
					VEHICLE_ENVEFF_SCALE = config.GetValue<float>(section, "VEHICLE_ENVEFF_SCALE", 0);
					Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, tempvehicle, VEHICLE_ENVEFF_SCALE);
					// A mod kit has to be set before the SetMod calls below take effect.
					Function.Call(Hash.SET_VEHICLE_MOD_KIT, tempvehicle, 0); //Customize//
					// VEHICLE_MOD_1 to VEHICLE_MOD_42 map in fixed order to the VehicleMod values
					// named on each line. A missing key gives 0, which is passed on as is.
					VEHICLE_MOD_1 = config.GetValue<int>(section, "VEHICLE_MOD_1", 0);
					tempvehicle.SetMod(VehicleMod.Aerials, VEHICLE_MOD_1, false);
					VEHICLE_MOD_2 = config.GetValue<int>(section, "VEHICLE_MOD_2", 0);
					tempvehicle.SetMod(VehicleMod.AirFilter, VEHICLE_MOD_2, false);
					VEHICLE_MOD_3 = config.GetValue<int>(section, "VEHICLE_MOD_3", 0);
					tempvehicle.SetMod(VehicleMod.ArchCover, VEHICLE_MOD_3, false);
					VEHICLE_MOD_4 = config.GetValue<int>(section, "VEHICLE_MOD_4", 0);
					tempvehicle.SetMod(VehicleMod.Armor, VEHICLE_MOD_4, false);
					VEHICLE_MOD_5 = config.GetValue<int>(section, "VEHICLE_MOD_5", 0);
					tempvehicle.SetMod(VehicleMod.Brakes, VEHICLE_MOD_5, false);
					VEHICLE_MOD_6 = config.GetValue<int>(section, "VEHICLE_MOD_6", 0);
					tempvehicle.SetMod(VehicleMod.ColumnShifterLevers, VEHICLE_MOD_6, false);
					VEHICLE_MOD_7 = config.GetValue<int>(section, "VEHICLE_MOD_7", 0);
					tempvehicle.SetMod(VehicleMod.Dashboard, VEHICLE_MOD_7, false);
					VEHICLE_MOD_8 = config.GetValue<int>(section, "VEHICLE_MOD_8", 0);
					tempvehicle.SetMod(VehicleMod.DialDesign, VEHICLE_MOD_8, false);
					VEHICLE_MOD_9 = config.GetValue<int>(section, "VEHICLE_MOD_9", 0);
					tempvehicle.SetMod(VehicleMod.DoorSpeakers, VEHICLE_MOD_9, false);
					VEHICLE_MOD_10 = config.GetValue<int>(section, "VEHICLE_MOD_10", 0);
					tempvehicle.SetMod(VehicleMod.Engine, VEHICLE_MOD_10, false);
					VEHICLE_MOD_11 = config.GetValue<int>(section, "VEHICLE_MOD_11", 0);
					tempvehicle.SetMod(VehicleMod.EngineBlock, VEHICLE_MOD_11, false);
					VEHICLE_MOD_12 = config.GetValue<int>(section, "VEHICLE_MOD_12", 0);
					tempvehicle.SetMod(VehicleMod.Exhaust, VEHICLE_MOD_12, false);
					VEHICLE_MOD_13 = config.GetValue<int>(section, "VEHICLE_MOD_13", 0);
					tempvehicle.SetMod(VehicleMod.Fender, VEHICLE_MOD_13, false);
					VEHICLE_MOD_14 = config.GetValue<int>(section, "VEHICLE_MOD_14", 0);
					tempvehicle.SetMod(VehicleMod.Frame, VEHICLE_MOD_14, false);
					VEHICLE_MOD_15 = config.GetValue<int>(section, "VEHICLE_MOD_15", 0);
					tempvehicle.SetMod(VehicleMod.FrontBumper, VEHICLE_MOD_15, false);
					VEHICLE_MOD_16 = config.GetValue<int>(section, "VEHICLE_MOD_16", 0);
					tempvehicle.SetMod(VehicleMod.Grille, VEHICLE_MOD_16, false);
					VEHICLE_MOD_17 = config.GetValue<int>(section, "VEHICLE_MOD_17", 0);
					tempvehicle.SetMod(VehicleMod.Hood, VEHICLE_MOD_17, false);
					VEHICLE_MOD_18 = config.GetValue<int>(section, "VEHICLE_MOD_18", 0);
					tempvehicle.SetMod(VehicleMod.Horns, VEHICLE_MOD_18, false);
					VEHICLE_MOD_19 = config.GetValue<int>(section, "VEHICLE_MOD_19", 0);
					tempvehicle.SetMod(VehicleMod.Hydraulics, VEHICLE_MOD_19, false);
					VEHICLE_MOD_20 = config.GetValue<int>(section, "VEHICLE_MOD_20", 0);
					tempvehicle.SetMod(VehicleMod.Livery, VEHICLE_MOD_20, false);
					VEHICLE_MOD_21 = config.GetValue<int>(section, "VEHICLE_MOD_21", 0);
					tempvehicle.SetMod(VehicleMod.Ornaments, VEHICLE_MOD_21, false);
					VEHICLE_MOD_22 = config.GetValue<int>(section, "VEHICLE_MOD_22", 0);
					tempvehicle.SetMod(VehicleMod.Plaques, VEHICLE_MOD_22, false);
					VEHICLE_MOD_23 = config.GetValue<int>(section, "VEHICLE_MOD_23", 0);
					tempvehicle.SetMod(VehicleMod.PlateHolder, VEHICLE_MOD_23, false);
					VEHICLE_MOD_24 = config.GetValue<int>(section, "VEHICLE_MOD_24", 0);
					tempvehicle.SetMod(VehicleMod.RearBumper, VEHICLE_MOD_24, false);
					VEHICLE_MOD_25 = config.GetValue<int>(section, "VEHICLE_MOD_25", 0);
					tempvehicle.SetMod(VehicleMod.RightFender, VEHICLE_MOD_25, false);
					VEHICLE_MOD_26 = config.GetValue<int>(section, "VEHICLE_MOD_26", 0);
					tempvehicle.SetMod(VehicleMod.Roof, VEHICLE_MOD_26, false);
					VEHICLE_MOD_27 = config.GetValue<int>(section, "VEHICLE_MOD_27", 0);
					tempvehicle.SetMod(VehicleMod.Seats, VEHICLE_MOD_27, false);
					VEHICLE_MOD_28 = config.GetValue<int>(section, "VEHICLE_MOD_28", 0);
					tempvehicle.SetMod(VehicleMod.SideSkirt, VEHICLE_MOD_28, false);
					VEHICLE_MOD_29 = config.GetValue<int>(section, "VEHICLE_MOD_29", 0);
					tempvehicle.SetMod(VehicleMod.Speakers, VEHICLE_MOD_29, false);
					VEHICLE_MOD_30 = config.GetValue<int>(section, "VEHICLE_MOD_30", 0);
					tempvehicle.SetMod(VehicleMod.Spoilers, VEHICLE_MOD_30, false);
					VEHICLE_MOD_31 = config.GetValue<int>(section, "VEHICLE_MOD_31", 0);
					tempvehicle.SetMod(VehicleMod.SteeringWheels, VEHICLE_MOD_31, false);
					VEHICLE_MOD_32 = config.GetValue<int>(section, "VEHICLE_MOD_32", 0);
					tempvehicle.SetMod(VehicleMod.Suspension, VEHICLE_MOD_32, false);
					VEHICLE_MOD_33 = config.GetValue<int>(section, "VEHICLE_MOD_33", 0);
					tempvehicle.SetMod(VehicleMod.Transmission, VEHICLE_MOD_33, false);
					VEHICLE_MOD_34 = config.GetValue<int>(section, "VEHICLE_MOD_34", 0);
					tempvehicle.SetMod(VehicleMod.Trim, VEHICLE_MOD_34, false);
					VEHICLE_MOD_35 = config.GetValue<int>(section, "VEHICLE_MOD_35", 0);
					tempvehicle.SetMod(VehicleMod.TrimDesign, VEHICLE_MOD_35, false);
					VEHICLE_MOD_36 = config.GetValue<int>(section, "VEHICLE_MOD_36", 0);
					tempvehicle.SetMod(VehicleMod.Windows, VEHICLE_MOD_36, false);
					VEHICLE_MOD_37 = config.GetValue<int>(section, "VEHICLE_MOD_37", 0);
					tempvehicle.SetMod(VehicleMod.FrontWheels, VEHICLE_MOD_37, false);
					VEHICLE_MOD_38 = config.GetValue<int>(section, "VEHICLE_MOD_38", 0);
					tempvehicle.SetMod(VehicleMod.VanityPlates, VEHICLE_MOD_38, false);
					VEHICLE_MOD_39 = config.GetValue<int>(section, "VEHICLE_MOD_39", 0);
					tempvehicle.SetMod(VehicleMod.Trunk, VEHICLE_MOD_39, false);
					VEHICLE_MOD_40 = config.GetValue<int>(section, "VEHICLE_MOD_40", 0);
					tempvehicle.SetMod(VehicleMod.Tank, VEHICLE_MOD_40, false);
					VEHICLE_MOD_41 = config.GetValue<int>(section, "VEHICLE_MOD_41", 0);
					tempvehicle.SetMod(VehicleMod.Struts, VEHICLE_MOD_41, false);
					VEHICLE_MOD_42 = config.GetValue<int>(section, "VEHICLE_MOD_42", 0);
					tempvehicle.SetMod(VehicleMod.BackWheels, VEHICLE_MOD_42, false);
					// Xenon, turbo and tyre smoke are on/off mods, and each is off when its key is
					// missing.
					VEHICLE_XENON = config.GetValue<bool>(section, "VEHICLE_XENON", false);
					tempvehicle.ToggleMod(VehicleToggleMod.XenonHeadlights, VEHICLE_XENON);
					VEHICLE_TURBO = config.GetValue<bool>(section, "VEHICLE_TURBO", false);
					tempvehicle.ToggleMod(VehicleToggleMod.Turbo, VEHICLE_TURBO);
					VEHICLE_TIRESMOKE = config.GetValue<bool>(section, "VEHICLE_TIRESMOKE", false);
					tempvehicle.ToggleMod(VehicleToggleMod.TireSmoke, VEHICLE_TIRESMOKE);
					// A missing colour key falls back to Color.Wheat.
					VEHICLE_TIRESMOKE_COLOR = config.GetValue<System.Drawing.Color>(section, "VEHICLE_TIRESMOKE_COLOR", Color.Wheat);
					tempvehicle.TireSmokeColor = VEHICLE_TIRESMOKE_COLOR;
					VEHICLE_ALARM = config.GetValue<bool>(section, "VEHICLE_ALARM", false);
					// Sets HasAlarm to exactly the stored flag, so an alarm already on the car is
					// cleared when the key is false or missing.
					if (VEHICLE_ALARM == true) { tempvehicle.HasAlarm = true;} else {tempvehicle.HasAlarm = false; }
					// The colour combination is set before the explicit colours, and those colours
					// are assigned after it.
					VEHICLE_EXTRA_COLOURS = config.GetValue<int>(section, "VEHICLE_EXTRA_COLOURS", 0);
					tempvehicle.ColorCombination = VEHICLE_EXTRA_COLOURS;
					// Pearlescent, primary and secondary colours default to MetallicFrostWhite;
					// dashboard and trim colours default to MatteBlack.
					VEHICLE_MOD_PEARLESCENT_COLOR = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite);
					tempvehicle.PearlescentColor = VEHICLE_MOD_PEARLESCENT_COLOR;
					VEHICLE_MOD_COLOR_1 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite);
					tempvehicle.PrimaryColor = VEHICLE_MOD_COLOR_1;
					VEHICLE_MOD_COLOR_2 = config.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite);
					tempvehicle.SecondaryColor = VEHICLE_MOD_COLOR_2;
					VEHICLE_DASHBOARD_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_DASHBOARD_COLOUR", VehicleColor.MatteBlack);
					tempvehicle.DashboardColor = VEHICLE_DASHBOARD_COLOUR;
					VEHICLE_TRIM_COLOUR = config.GetValue<VehicleColor>(section, "VEHICLE_TRIM_COLOUR", VehicleColor.MatteBlack);
					tempvehicle.TrimColor = VEHICLE_TRIM_COLOUR;
					// A missing lock key leaves the doors at VehicleLockStatus.None.
					VEHICLE_DOORS_LOCK = config.GetValue<VehicleLockStatus>(section, "VEHICLE_DOORS_LOCK", VehicleLockStatus.None);
					tempvehicle.LockStatus = VEHICLE_DOORS_LOCK;
					VEHICLE_NEON_BACK = config.GetValue<bool>(section, "VEHICLE_NEON_BACK", false);
					tempvehicle.SetNeonLightsOn(VehicleNeonLight.Back, VEHICLE_NEON_BACK);
					VEHICLE_NEON_FRONT = config.GetValue<bool>(section, "VEHICLE_NEON_FRONT", false);
					tempvehicle.SetNeonLightsOn(VehicleNeonLight.Front, VEHICLE_NEON_FRONT);
					VEHICLE_NEON_LEFT = config.GetValue<bool>(section, "VEHICLE_NEON_LEFT", false);
					tempvehicle.SetNeonLightsOn(VehicleNeonLight.Left, VEHICLE_NEON_LEFT);
					VEHICLE_NEON_RIGHT = config.GetValue<bool>(section, "VEHICLE_NEON_RIGHT", false);
					tempvehicle.SetNeonLightsOn(VehicleNeonLight.Right, VEHICLE_NEON_RIGHT);
					VEHICLE_NEON_LIGHTS_COLOUR = config.GetValue<System.Drawing.Color>(section, "VEHICLE_NEON_LIGHTS_COLOUR", Color.Wheat);
					tempvehicle.NeonLightsColor = VEHICLE_NEON_LIGHTS_COLOUR;
					// Each neon side is switched separately; the single colour applies to
					// whichever sides are on.
					VEHICLE_WINDOW_TINT = config.GetValue<VehicleWindowTint>(section, "VEHICLE_WINDOW_TINT", VehicleWindowTint.None);
					tempvehicle.WindowTint = VEHICLE_WINDOW_TINT;
					// Missing health keys default to 800, not to 0.
					VEHICLE_ENGINE_HEALTH = config.GetValue<float>(section, "VEHICLE_ENGINE_HEALTH", 800);
					tempvehicle.EngineHealth = VEHICLE_ENGINE_HEALTH;
					VEHICLE_BODY_HEALTH = config.GetValue<float>(section, "VEHICLE_BODY_HEALTH", 800);
					tempvehicle.BodyHealth = VEHICLE_BODY_HEALTH;
					VEHICLE_RIGHT_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_WINDOW", false);
					// The window keys store "intact", so false smashes the window; because the
					// default is false, a missing key also smashes it. Each key smashes the window
					// index it was saved from: RIGHT=0, LEFT=1, RIGHT_REAR=2, LEFT_REAR=3.
					if (VEHICLE_RIGHT_WINDOW == false) { tempvehicle.SmashWindow(VehicleWindow.FrontLeftWindow); }
					VEHICLE_LEFT_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_WINDOW", false);
					if (VEHICLE_LEFT_WINDOW == false) { tempvehicle.SmashWindow(VehicleWindow.FrontRightWindow); }
					VEHICLE_RIGHT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_RIGHT_REAR_WINDOW", false);
					if (VEHICLE_RIGHT_REAR_WINDOW == false) { tempvehicle.SmashWindow(VehicleWindow.BackLeftWindow); }
					VEHICLE_LEFT_REAR_WINDOW = config.GetValue<bool>(section, "VEHICLE_LEFT_REAR_WINDOW", false);
					if (VEHICLE_LEFT_REAR_WINDOW == false) { tempvehicle.SmashWindow(VehicleWindow.BackRightWindow); }
					// Unlike the window keys, the headlight keys store "broken", so the default
					// false leaves both headlights intact.
					VEHICLE_LEFT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_LEFT_HEADLIGHT", false);
					tempvehicle.LeftHeadLightBroken = VEHICLE_LEFT_HEADLIGHT;
					VEHICLE_RIGHT_HEADLIGHT = config.GetValue<bool>(section, "VEHICLE_RIGHT_HEADLIGHT", false);
					tempvehicle.RightHeadLightBroken = VEHICLE_RIGHT_HEADLIGHT;
					// A missing engine key defaults to false, so the engine is switched off.
					VEHICLE_ENGINE_STAT = config.GetValue<bool>(section, "VEHICLE_ENGINE_STAT", false);
					// The engine flag sets the engine state; either way the car is restored
					// driveable, so a car saved with its engine off can still be driven.
					if (VEHICLE_ENGINE_STAT == true){ tempvehicle.IsDriveable = true; Function.Call(Hash.SET_VEHICLE_ENGINE_ON, tempvehicle, true, true, true);
					}
					else{tempvehicle.IsDriveable = true; Function.Call(Hash.SET_VEHICLE_ENGINE_ON, tempvehicle, false, false, false);}
					// Headlights are on only if the key is true.
					VEHICLE_HEADLIGHTS_STAT = config.GetValue<bool>(section, "VEHICLE_HEADLIGHTS_STAT", false);
					tempvehicle.LightsOn = VEHICLE_HEADLIGHTS_STAT;
					// Door, bonnet and trunk keys store "broken", and true detaches that part.
					VEHICLE_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR", false);
					if (VEHICLE_LEFT_DOOR == true) { tempvehicle.BreakDoor(VehicleDoor.FrontLeftDoor); }
					VEHICLE_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR", false);
					if (VEHICLE_RIGHT_DOOR == true) { tempvehicle.BreakDoor(VehicleDoor.FrontRightDoor); }
					VEHICLE_REAR_LEFT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR", false);
					if (VEHICLE_REAR_LEFT_DOOR == true) { tempvehicle.BreakDoor(VehicleDoor.BackLeftDoor); }
					VEHICLE_REAR_RIGHT_DOOR = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR", false);
					if (VEHICLE_REAR_RIGHT_DOOR == true) { tempvehicle.BreakDoor(VehicleDoor.BackRightDoor); }
					VEHICLE_BONNET = config.GetValue<bool>(section, "VEHICLE_BONNET", false);
					if (VEHICLE_BONNET == true) { tempvehicle.BreakDoor(VehicleDoor.Hood); }
					VEHICLE_TRUNK = config.GetValue<bool>(section, "VEHICLE_TRUNK", false);
					if (VEHICLE_TRUNK == true) { tempvehicle.BreakDoor(VehicleDoor.Trunk); }
					// The _OPEN keys are read after the break keys; each true value opens that
					// door, bonnet or trunk.
					VEHICLE_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_LEFT_DOOR_OPEN", false);
					if (VEHICLE_LEFT_DOOR_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.FrontLeftDoor, true, true); }
					VEHICLE_RIGHT_DOOR_OPEN  = config.GetValue<bool>(section, "VEHICLE_RIGHT_DOOR_OPEN", false);
					if (VEHICLE_RIGHT_DOOR_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.FrontRightDoor, true, true); }
					VEHICLE_REAR_LEFT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_LEFT_DOOR_OPEN", false);
					if (VEHICLE_REAR_LEFT_DOOR_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.BackLeftDoor, true, true); }
					VEHICLE_REAR_RIGHT_DOOR_OPEN = config.GetValue<bool>(section, "VEHICLE_REAR_RIGHT_DOOR_OPEN", false);
					if (VEHICLE_REAR_RIGHT_DOOR_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.BackRightDoor, true, true); }
					VEHICLE_BONNET_OPEN = config.GetValue<bool>(section, "VEHICLE_BONNET_OPEN", false);
					if (VEHICLE_BONNET_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.Hood, true, true); }
					VEHICLE_TRUNK_OPEN = config.GetValue<bool>(section, "VEHICLE_TRUNK_OPEN", false);
					if (VEHICLE_TRUNK_OPEN == true) { tempvehicle.OpenDoor(VehicleDoor.Trunk, true, true); }
					// A missing tyre key defaults to false, so that tyre is not burst.
					VEHICLE_TIRE_1 = config.GetValue<bool>(section, "VEHICLE_TIRE_1", false);
					// Tyre keys do not map in order to wheel indices: keys 1, 2, 3, 4, 5 and 6
					// burst wheels 0, 1, 4, 5, 2 and 3, the mapping they were saved with.
					if (VEHICLE_TIRE_1 == true) { tempvehicle.BurstTire(0); }
					VEHICLE_TIRE_2 = config.GetValue<bool>(section, "VEHICLE_TIRE_2", false);
					if (VEHICLE_TIRE_2 == true) { tempvehicle.BurstTire(1); }
					VEHICLE_TIRE_3 = config.GetValue<bool>(section, "VEHICLE_TIRE_3", false);
					if (VEHICLE_TIRE_3 == true) { tempvehicle.BurstTire(4); }
					VEHICLE_TIRE_4 = config.GetValue<bool>(section, "VEHICLE_TIRE_4", false);
					if (VEHICLE_TIRE_4 == true) { tempvehicle.BurstTire(5); }
					VEHICLE_TIRE_5 = config.GetValue<bool>(section, "VEHICLE_TIRE_5", false);
					if (VEHICLE_TIRE_5 == true) { tempvehicle.BurstTire(2); }
					VEHICLE_TIRE_6 = config.GetValue<bool>(section, "VEHICLE_TIRE_6", false);
					if (VEHICLE_TIRE_6 == true) { tempvehicle.BurstTire(3);	}
					// Stolen flag and fuel level are applied directly; fuel defaults to 0 when
					// missing.
					VEHICLE_STOLEN = config.GetValue<bool>(section, "VEHICLE_STOLEN", false);
					tempvehicle.IsStolen = VEHICLE_STOLEN;
					VEHICLE_FUEL_LEVEL = config.GetValue<float>(section, "VEHICLE_FUEL_LEVEL", 0);
					tempvehicle.FuelLevel = VEHICLE_FUEL_LEVEL;
					// Read into the shared field only; nothing in this method applies it to the
					// car.
					VEHICLE_KM_COUNTER = config.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0);
					// The default here is true, so a missing key leaves the windscreen alone, and
					// only an explicit false triggers the native call.
					VEHICLE_WINDSHIELD = config.GetValue<bool>(section, "VEHICLE_WINDSHIELD", true);
					if (VEHICLE_WINDSHIELD == false) { Function.Call((Hash)0x6D645D59FB5F5AD3, tempvehicle); }
					// Called after every mod and toggle above has been applied.
					tempvehicle.InstallModKit();
					// A missing plate key yields the text "char".
					VEHICLE_NUMBER_PLATE_TEXT = config.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "char");
					Function.Call(Hash.SET_VEHICLE_NUMBER_PLATE_TEXT, tempvehicle, VEHICLE_NUMBER_PLATE_TEXT);
					// Plate style index, 0 when missing.
					VEHICLE_NUMBER_PLATE_TEXT_INDEX = config.GetValue<int>(section, "VEHICLE_NUMBER_PLATE_TEXT_INDEX", 0);
					Function.Call(Hash.SET_VEHICLE_NUMBER_PLATE_TEXT_INDEX, tempvehicle, VEHICLE_NUMBER_PLATE_TEXT_INDEX);
					// The shared firstDetection flag controls whether the load notification and
					// sound are shown; the car is restored either way.
					if (firstDetection == true)
					{
						Function.Call(Hash.SET_NOTIFICATION_TEXT_ENTRY, "Personal Car");
						Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Example Author.");
						Function.Call(Hash._SET_NOTIFICATION_MESSAGE_CLAN_TAG_2, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Personal car", "~g~Successfully loaded ", 1f, "", 4, 7);
						Function.Call(Hash.DRAW_NOTIFICATION, false, false);
						Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "FocusIn", "HintCamSounds");
						}
					// Clears the slot's loading flag and puts back its km counter; this is reached
					// only when the slot held a non-zero model.
					if (i == 1) { loading1 = false; km_counter1 = km_counter_tmp; }
					if (i == 2) { loading2 = false; km_counter2 = km_counter_tmp; }
					if (i == 3) { loading3 = false; km_counter3 = km_counter_tmp; }

				}
			}
		}
		/// <summary>
		/// Toggles slot i for the car in closestCharVehicle. If that car is not the slot's car, it
		/// is locked, alarmed and saved into the slot; if it is, the car is unlocked, released and
		/// the slot is unloaded. The slot field is updated in both branches.
		/// </summary>
		void WriteVehicleData(int i)
		{
			// Starts as the slot's current car so it can be compared with the nearest car.
			Vehicle tempvehicle = null;
			if (i == 1){ tempvehicle = PersonalVehicle1; }
			if (i == 2){ tempvehicle = PersonalVehicle2; }
			if (i == 3){ tempvehicle = PersonalVehicle3; }
			// Compares the two references, so a different car, or an empty slot next to any nearby
			// car, takes the save branch.
			if (closestCharVehicle != tempvehicle)
			{
				// The nearest car replaces the slot's car and gets the saved-car treatment.
				tempvehicle = closestCharVehicle;
				// The lock and the armed alarm are applied before saving.
				tempvehicle.LockStatus = VehicleLockStatus.Locked;
				tempvehicle.HasAlarm = true;
				Function.Call(Hash.SET_VEHICLE_ALARM, tempvehicle, true);
				// Runs while PersonalVehicle1–3 still hold the old value, because the slot field
				// is reassigned only after the sounds.
				VehicleSaveFunction(i);
				Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
				SetAlarmSoundEffect();
				// Only now does the slot refer to the newly saved car.
				if (i == 1) { PersonalVehicle1 = tempvehicle; }
				if (i == 2) { PersonalVehicle2 = tempvehicle; }
				if (i == 3) { PersonalVehicle3 = tempvehicle; }
			}
			else
			{
				// Same car as the slot: the alarm sound effect is stopped first, and the car is
				// unlocked and disarmed.
				UnsetAlarmSoundEffect();
				tempvehicle.LockStatus = VehicleLockStatus.Unlocked;
				tempvehicle.HasAlarm = false;
				// Releases the car to the game so it can be cleaned up like any other vehicle.
				tempvehicle.MarkAsNoLongerNeeded();
				// Cleared so that the assignments below empty the slot field.
				tempvehicle = null;
				// Unloads the slot's saved data after the car has been released.
				VehicleUnloadFunction(i);
				Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
				// Stores null in the slot, so a later VehicleLoadFunction for it would spawn a new
				// car.
				if (i == 1) { PersonalVehicle1 = tempvehicle; }
				if (i == 2) { PersonalVehicle2 = tempvehicle; }
				if (i == 3) { PersonalVehicle3 = tempvehicle; }
			}

		}

	}
}
