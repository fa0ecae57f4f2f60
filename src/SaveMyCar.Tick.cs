/*
 * Runs the script's per-tick logic, split by three Game.GameTime deadline timers: a 10 ms pass
 * draws the Save or Remove icon, a 5-second pass loads, unloads and updates slots, and a 1-second
 * pass handles cleanup, mileage, wear, map blips and release during switches, fades or cutscenes.
 * The three PersonalVehicle fields hold the slot vehicles, and slot1 to slot3 hold their stored
 * data under section. closestCharVehicle and Marker are the shared selection: the camera raycast
 * at the end of the tick sets them, and the marker, key and hint code read them. The mileage, lock
 * and save/remove keys act on that selection or on the vehicle the player sits in. Like the
 * raycast and the crosshair, they run only while the native call with hash 0x2AFE52F782F25775
 * returns true for the player. Because the raycast runs last, keys act on the selection made on an
 * earlier tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GTA;
using GTA.Math;
using GTA.Native;
using NAudio.Wave;
using System.Runtime.Remoting.Messaging;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {

        /// <summary>
        /// Keeps nothing in locals across calls: the timers, slot vehicles and current selection
        /// all live in fields, so each call resumes from the state the previous one left. The
        /// blocks run in a fixed order: the marker pass, the 5-second pass, the 1-second pass, then
        /// the gated input and selection block.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            // Deadline timer. When the stored time has passed, it is pushed 10 ms ahead, so the
            // marker block runs at most about once per 10 ms of game time. Example: reference 4995
            // at GameTime 5000 runs and sets 5010, and every call up to GameTime 5010 then skips.
            if (MarkerGameTimeRef < Game.GameTime)
            {
                MarkerGameTimeRef = Game.GameTime + 10;

                // Clears the marker flag while the player sits in a vehicle or the native call
                // with hash 0x2AFE52F782F25775 returns false for the player. The icon disappears
                // at once even though closestCharVehicle may still be set.
                if (Game.Player.Character.IsSittingInVehicle() || !Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
                {
                    Marker = false;
                }
                // Draws only with a selection and with both conditions above reversed. Marker is
                // set true only by the raycast at the end of OnTick, so the icon shows only after
                // a vehicle has been looked at.
                if (Marker == true && closestCharVehicle != null && !Game.Player.Character.IsSittingInVehicle() && Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
                {
                    // A vehicle matched by reference against any of the three slots gets the
                    // Remove icon. The next branch tests the exact opposite, so exactly one of the
                    // two icons is attempted per pass.
                    if (closestCharVehicle == PersonalVehicle1 || closestCharVehicle == PersonalVehicle2 || closestCharVehicle == PersonalVehicle3)
                    {
                        // Anchors the icon one unit above the vehicle's origin before projecting
                        // it to screen pixels. The drawn texture is then moved 7 px left and 25 px
                        // up from the projected point and is 49 by 49 px.
                        var position = new Vector3(closestCharVehicle.Position.X, closestCharVehicle.Position.Y, closestCharVehicle.Position.Z + 1.0f);
                        UI.WorldToScreen(position);
                        // The relative path is resolved against the process's current directory. A
                        // missing file shows a subtitle on every pass instead of drawing anything.
                        if (File.Exists("scripts/SaveMyCar/Remove.png"))
                        {
                            // Each draw lasts 60 ms while the block repeats about every 10 ms, so
                            // successive draws overlap and the icon stays up for as long as the
                            // conditions hold.
                            UI.DrawTexture("./Scripts/SaveMyCar/Remove.png", 0, 1, 60, new Point(UI.WorldToScreen(position).X - 7, UI.WorldToScreen(position).Y - 25), new Size(49, 49));
                        }
                        else
                        {
                            UI.ShowSubtitle("Remove.png was not found");
                        }
                    }
                    if (closestCharVehicle != PersonalVehicle1 && closestCharVehicle != PersonalVehicle2 && closestCharVehicle != PersonalVehicle3)
                    {
                        // Same anchor and offsets as the Remove icon, so both icons appear at one
                        // spot over the car.
                        var position = new Vector3(closestCharVehicle.Position.X, closestCharVehicle.Position.Y, closestCharVehicle.Position.Z + 1.0f);
                        UI.WorldToScreen(position);
                        if (File.Exists("scripts/SaveMyCar/Save.png"))
                        {
                            UI.DrawTexture("./Scripts/SaveMyCar/Save.png", 0, 1, 60, new Point(UI.WorldToScreen(position).X - 7, UI.WorldToScreen(position).Y - 25), new Size(49, 49));
                        }
                        else
                        {
                            UI.ShowSubtitle("Save.png was not found");
                        }
                    }
                }
            }
            

            // Five-second timer for loading, wreck handling and status updates. Example: reference
            // 20000 passed at GameTime 20001 moves it to 25001.
            if (GameTimeRefCheck < Game.GameTime)
            {

                // Pushing the deadline before the work means a slow pass does not shift the next
                // one further than 5000 ms from this tick.
                GameTimeRefCheck = Game.GameTime + 5000;

                // PersonalVehicleCheck is skipped while a player switch, a screen fade or a
                // cutscene is active. Under the same conditions the 1-second block releases all
                // slots.
                if (!Function.Call<bool>(Hash.IS_PLAYER_SWITCH_IN_PROGRESS) && !Game.IsScreenFadingIn && !Game.IsScreenFadingOut && !Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                {
                    // loadInt selects one slot number for PersonalVehicleCheck per pass. Any value
                    // other than 1, 2 or 3 calls nothing.
                    if (loadInt == 1)
                    {
                        PersonalVehicleCheck(1);
                    }
                    else if (loadInt == 2)
                    {
                        PersonalVehicleCheck(2);
                    }
                    else if (loadInt == 3)
                    {
                        PersonalVehicleCheck(3);
                    }
                }
                // A slot vehicle that still exists but has health below 1 is passed to
                // VehicleUnloadFunction with its slot number. The field is then cleared, so the
                // null checks in later blocks skip it. The three checks are independent, so
                // several slots can be unloaded in one pass.
                if (PersonalVehicle1 != null && PersonalVehicle1.Exists() && PersonalVehicle1.Health < 1)
                {
                    VehicleUnloadFunction(1);
                    PersonalVehicle1 = null;
                }
                if (PersonalVehicle2 != null && PersonalVehicle2.Exists() && PersonalVehicle2.Health < 1)
                {
                    VehicleUnloadFunction(2);
                    PersonalVehicle2 = null;
                }
                if (PersonalVehicle3 != null && PersonalVehicle3.Exists() && PersonalVehicle3.Health < 1)
                {
                    VehicleUnloadFunction(3);
                    PersonalVehicle3 = null;
                }

                //Auto update local vehicle data
                if (settings.GetValue<bool>("SETTINGS", "AUTO_UPDATE_VEHICLE_STATUS", true))
                {
                    // First chain: the slot the player sits in has its status written by
                    // VehicleUpdateStatusFunction. It is an else-if chain, so per pass only the
                    // lowest-numbered slot the player sits in is handled. A non-boat is updated
                    // only when stopped; a boat is updated whether or not it moves.
                    if (PersonalVehicle1 != null && Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle1))
                    {
                        // Reads the model of the vehicle the player is in, which here is
                        // PersonalVehicle1, and tests it for being a boat.
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, Game.Player.Character.CurrentVehicle)))
                        {
                            // IsStopped gates the update for non-boats, so a moving car keeps its
                            // last written status until a 5-second pass finds it halted.
                            if (Game.Player.Character.CurrentVehicle.IsStopped)
                            {
                                VehicleUpdateStatusFunction(1);
                            }
                        }
                        else
                        {
                            // Boats skip the stopped test, so a boat the player sits in is updated
                            // on every 5-second pass, even while moving.
                            VehicleUpdateStatusFunction(1);
                        }
                    }
                    else if (PersonalVehicle2 != null && Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle2))
                    {
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, Game.Player.Character.CurrentVehicle)))
                        {
                            if (Game.Player.Character.CurrentVehicle.IsStopped)
                            {
                                VehicleUpdateStatusFunction(2);
                            }
                        }
                        else
                        {
                            VehicleUpdateStatusFunction(2);
                        }
                    }
                    else if (PersonalVehicle3 != null && Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle3))
                    {
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, Game.Player.Character.CurrentVehicle)))
                        {
                            if (Game.Player.Character.CurrentVehicle.IsStopped)
                            {
                                VehicleUpdateStatusFunction(3);
                            }
                        }
                        else
                        {
                            VehicleUpdateStatusFunction(3);
                        }
                    }

                    // Second chain, separate from the first. A slot vehicle that exists, lies
                    // under 25 units from the player and is not the one the player sits in is
                    // updated by the same stopped-or-boat rule. Only the first match among slots 1
                    // to 3 is handled. Example: slot 1 at 30 units and slot 2 at 10 units updates
                    // slot 2 only.
                    if (PersonalVehicle1 != null && PersonalVehicle1.Exists() && Game.Player.Character.Position.DistanceTo(PersonalVehicle1.Position) < 25 && !Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle1))
                    {
                        // Here the model is read from the slot vehicle itself, because the player
                        // is not inside it.
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, PersonalVehicle1)))
                        {
                            if (PersonalVehicle1.IsStopped)
                            {
                                VehicleUpdateStatusFunction(1);
                            }
                        }
                        else
                        {
                            VehicleUpdateStatusFunction(1);
                        }
                    }
                    else if (PersonalVehicle2 != null && PersonalVehicle2.Exists() && Game.Player.Character.Position.DistanceTo(PersonalVehicle2.Position) < 25 && !Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle2))
                    {
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, PersonalVehicle2)))
                        {
                            if (PersonalVehicle2.IsStopped)
                            {
                                VehicleUpdateStatusFunction(2);
                            }
                        }
                        else
                        {
                            VehicleUpdateStatusFunction(2);
                        }
                    }
                    else if (PersonalVehicle3 != null && PersonalVehicle3.Exists() && Game.Player.Character.Position.DistanceTo(PersonalVehicle3.Position) < 25 && !Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle3))
                    {
                        if (!Function.Call<bool>(Hash.IS_THIS_MODEL_A_BOAT, Function.Call<uint>(Hash.GET_ENTITY_MODEL, PersonalVehicle3)))
                        {
                            if (PersonalVehicle3.IsStopped)
                            {
                                VehicleUpdateStatusFunction(3);
                            }
                        }
                        else
                        {
                            VehicleUpdateStatusFunction(3);
                        }
                    }
                }
            }


            //Clean vehicle memory  and references
            if (GameTimeRef < Game.GameTime)
            {
                // One-second timer for cleanup, mileage, wear, blips and release. Example:
                // reference 60000 passed at GameTime 60004 moves it to 61004.
                GameTimeRef = Game.GameTime + 1000;


                // Drops references whose game entity no longer exists, before the mileage, wear
                // and blip code reads their properties.
                if (PersonalVehicle1 != null && !PersonalVehicle1.Exists())
                {
                    PersonalVehicle1 = null;
                }
                if (PersonalVehicle2 != null && !PersonalVehicle2.Exists())
                {
                    PersonalVehicle2 = null;
                }
                if (PersonalVehicle3 != null && !PersonalVehicle3.Exists())
                {
                    PersonalVehicle3 = null;
                }

                // While the player is entering any vehicle, all three km_counter fields are zeroed
                // on each 1-second pass.
                if (Function.Call<bool>(Hash.IS_PED_GETTING_INTO_A_VEHICLE, Game.Player.Character))
                {
                    km_counter1 = 0;
                    km_counter2 = 0;
                    km_counter3 = 0;
                }

                //Mileage tracker
                if (PersonalVehicle1 != null)
                {
                    // A stored counter of 0, or a missing key, counts as a new vehicle. It is
                    // seeded with a random whole number from 100 to 9999, because Random.Next
                    // excludes its upper bound. From the next second on the value is non-zero, so
                    // the else branch accumulates instead.
                    if (slot1.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) == 0)
                    {
                        slot1.SetValue<float>(section, "VEHICLE_KM_COUNTER", rnd.Next(100, 10000));
                    }
                    else
                    {
                        // The stored float is read back whole, so the fraction carries over to the
                        // next second. Example: stored 1234.9 plus 5.4 writes back 1240.3.
                        VEHICLE_KM_COUNTER = slot1.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0);
                        // Each 1-second pass adds the current Speed divided by 3.7, so the counter
                        // grows with time spent moving, not with distance between positions.
                        // Example: Speed 37 held for three passes adds 10 each time, 30 in all; a
                        // parked car adds 0.
                        var speed = (PersonalVehicle1.Speed) / 3.7f;
                        slot1.SetValue<float>(section, "VEHICLE_KM_COUNTER", speed + VEHICLE_KM_COUNTER);
                        // Save persists the slot data every second while the slot holds a vehicle,
                        // so the counter survives a reload.
                        slot1.Save();
                    }
                    // The counter is read back as the float the lines above store. At or above the
                    // limit (default 50000) the wear below is applied again every second for as
                    // long as the slot holds a vehicle.
                    if (slot1.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) >= settings.GetValue<int>("SETTINGS", "VEHICLE_MILEAGE_EXPLOTATION_LIMIT", 50000))
                    {
                        // Engine health is capped at 200 rather than set to 200, so an engine
                        // already at or below 200 keeps its lower value.
                        if (PersonalVehicle1.EngineHealth > 200.0f)
                        {
                            PersonalVehicle1.EngineHealth = 200.0f;
                        }
                        // Dirt level 15 and an environment effect scale of 1 are written on every
                        // pass while the limit is reached. Any change made to them in between is
                        // overwritten within about a second.
                        PersonalVehicle1.DirtLevel = 15.0f;
                        Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, PersonalVehicle1, 1);
                    }
                }
                // Slot 2 follows the same seeding, accumulation and wear rules as slot 1, using
                // slot2 for storage.
                if (PersonalVehicle2 != null)
                {
                    if (slot2.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) == 0)
                    {
                        slot2.SetValue<float>(section, "VEHICLE_KM_COUNTER", rnd.Next(100, 10000));
                    }
                    else
                    {
                        // VEHICLE_KM_COUNTER is a shared field reused by all three slots as
                        // scratch space; after this block it holds whichever slot was read last.
                        VEHICLE_KM_COUNTER = slot2.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0);
                        var speed = (PersonalVehicle2.Speed) / 3.7f;
                        slot2.SetValue<float>(section, "VEHICLE_KM_COUNTER", speed + VEHICLE_KM_COUNTER);
                        slot2.Save();
                    }
                    if (slot2.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) >= settings.GetValue<int>("SETTINGS", "VEHICLE_MILEAGE_EXPLOTATION_LIMIT", 50000))
                    {
                        if (PersonalVehicle2.EngineHealth > 200.0f)
                        {
                            PersonalVehicle2.EngineHealth = 200.0f;
                        }
                        PersonalVehicle2.DirtLevel = 15.0f;
                        Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, PersonalVehicle2, 1);
                    }
                }
                // Slot 3 follows the same seeding, accumulation and wear rules, using slot3 for
                // storage.
                if (PersonalVehicle3 != null)
                {
                    if (slot3.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) == 0)
                    {
                        slot3.SetValue<float>(section, "VEHICLE_KM_COUNTER", rnd.Next(100, 10000));
                    }
                    else
                    {
                        VEHICLE_KM_COUNTER = slot3.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0);
                        var speed = (PersonalVehicle3.Speed) / 3.7f;
                        slot3.SetValue<float>(section, "VEHICLE_KM_COUNTER", speed + VEHICLE_KM_COUNTER);
                        slot3.Save();
                    }
                    if (slot3.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0) >= settings.GetValue<int>("SETTINGS", "VEHICLE_MILEAGE_EXPLOTATION_LIMIT", 50000))
                    {
                        if (PersonalVehicle3.EngineHealth > 200.0f)
                        {
                            PersonalVehicle3.EngineHealth = 200.0f;
                        }
                        PersonalVehicle3.DirtLevel = 15.0f;
                        Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, PersonalVehicle3, 1);
                    }
                }


                // Once the player is more than 7 units from the selected vehicle, the game may
                // release it again, unless it is a saved car, and the selection is dropped. The
                // raycast further down can pick it up again.
                if (closestCharVehicle != null && Game.Player.Character.Position.DistanceTo(closestCharVehicle.Position) > 7)
                {
                    if (closestCharVehicle != PersonalVehicle1 && closestCharVehicle != PersonalVehicle2 && closestCharVehicle != PersonalVehicle3)
                        closestCharVehicle.MarkAsNoLongerNeeded();
                    closestCharVehicle = null;
                    Marker = false;
                }


                // Blip upkeep runs only for a slot vehicle that exists and is alive. A destroyed
                // but still existing vehicle falls to the else branch.
                if (PersonalVehicle1 != null && PersonalVehicle1.Exists() && PersonalVehicle1.IsAlive)
                {
                    // A new blip is added only when all three conditions hold: the vehicle has no
                    // existing blip, and its blip's colour and sprite both differ from the
                    // saved-car style. It then gets the outline sprite, the native call with hash
                    // 0x742D6FD43115AF73, VehBlipColor, the slot's name, flashing and scale 0.5.
                    if (!PersonalVehicle1.CurrentBlip.Exists() && // check for existent blip
                        PersonalVehicle1.CurrentBlip.Color != VehBlipColor &&
                        !(PersonalVehicle1.CurrentBlip.Sprite == BlipSprite.BigCircleOutline) // sprite check, there are instances where the blip sprite changes because of the reassignment
                        )
                    {
                        PersonalVehicle1.AddBlip();
                        PersonalVehicle1.CurrentBlip.Sprite = BlipSprite.BigCircleOutline;
                        Function.Call((Hash)0x742D6FD43115AF73, PersonalVehicle1.CurrentBlip);
                        PersonalVehicle1.CurrentBlip.Color = VehBlipColor;
                        PersonalVehicle1.CurrentBlip.Name = "Saved Car #1";
                        PersonalVehicle1.CurrentBlip.IsFlashing = true;
                        PersonalVehicle1.CurrentBlip.Scale = 0.5f;
                    }

                    // Blip scale follows the same native call that gates the input block: 0.5
                    // while it returns true for the player, otherwise 0. The blip keeps existing
                    // and is only resized.
                    if (PersonalVehicle1.CurrentBlip != null && PersonalVehicle1.CurrentBlip.Exists())
                    {
                        if (Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
                        {
                            PersonalVehicle1.CurrentBlip.Scale = 0.5f;
                        }
                        else
                        {
                            PersonalVehicle1.CurrentBlip.Scale = 0f;
                        }
                    }
                }
                else
                {
                    // With no live vehicle in this slot, a blip on the player character is removed
                    // when all of these hold: the player sits in a vehicle that has a blip, the
                    // player's blip has VehBlipColor and the outline sprite, and that vehicle is
                    // not this slot's.
                    if (Game.Player.Character.IsSittingInVehicle() && Game.Player.Character.CurrentVehicle.CurrentBlip.Exists() && Game.Player.Character.CurrentBlip.Color == VehBlipColor && Game.Player.Character.CurrentBlip.Sprite == BlipSprite.BigCircleOutline && Game.Player.Character.CurrentVehicle != PersonalVehicle1)
                    {
                        Game.Player.Character.CurrentBlip.Remove();
                    }
                }


                // Slot 2 gets the same blip rules as slot 1, with its own slot number in the name.
                if (PersonalVehicle2 != null && PersonalVehicle2.Exists() && PersonalVehicle2.IsAlive)
                {
                    if (!PersonalVehicle2.CurrentBlip.Exists() && // check for existent blip
                        PersonalVehicle2.CurrentBlip.Color != VehBlipColor &&
                        !(PersonalVehicle2.CurrentBlip.Sprite == BlipSprite.BigCircleOutline) // sprite check, there are instances where the blip sprite changes because of the reassignment
                        )
                    {
                        PersonalVehicle2.AddBlip();
                        PersonalVehicle2.CurrentBlip.Sprite = BlipSprite.BigCircleOutline;
                        Function.Call((Hash)0x742D6FD43115AF73, PersonalVehicle2.CurrentBlip);
                        PersonalVehicle2.CurrentBlip.Color = VehBlipColor;
                        PersonalVehicle2.CurrentBlip.Name = "Saved Car #2";
                        PersonalVehicle2.CurrentBlip.IsFlashing = true;
                        PersonalVehicle2.CurrentBlip.Scale = 0.5f;
                    }

                    if (PersonalVehicle2.CurrentBlip != null && PersonalVehicle2.CurrentBlip.Exists())
                    {
                        if (Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
                        {
                            PersonalVehicle2.CurrentBlip.Scale = 0.5f;
                        }
                        else
                        {
                            PersonalVehicle2.CurrentBlip.Scale = 0f;
                        }
                    }
                }
                else
                {
                    if (Game.Player.Character.IsSittingInVehicle() && Game.Player.Character.CurrentVehicle.CurrentBlip.Exists() && Game.Player.Character.CurrentBlip.Color == VehBlipColor && Game.Player.Character.CurrentBlip.Sprite == BlipSprite.BigCircleOutline && Game.Player.Character.CurrentVehicle != PersonalVehicle2)
                    {
                        Game.Player.Character.CurrentBlip.Remove();
                    }
                }


                // Slot 3 gets the same blip rules as slot 1, with its own slot number in the name.
                if (PersonalVehicle3 != null && PersonalVehicle3.Exists() && PersonalVehicle3.IsAlive)
                {
                    if (!PersonalVehicle3.CurrentBlip.Exists() && // check for existent blip
                        PersonalVehicle3.CurrentBlip.Color != VehBlipColor &&
                        !(PersonalVehicle3.CurrentBlip.Sprite == BlipSprite.BigCircleOutline) // sprite check, there are instances where the blip sprite changes because of the reassignment
                        )
                    {
                        PersonalVehicle3.AddBlip();
                        PersonalVehicle3.CurrentBlip.Sprite = BlipSprite.BigCircleOutline;
                        Function.Call((Hash)0x742D6FD43115AF73, PersonalVehicle3.CurrentBlip);
                        PersonalVehicle3.CurrentBlip.Color = VehBlipColor;
                        PersonalVehicle3.CurrentBlip.Name = "Saved Car #3";
                        PersonalVehicle3.CurrentBlip.IsFlashing = true;
                        PersonalVehicle3.CurrentBlip.Scale = 0.5f;
                    }

                    if (PersonalVehicle3.CurrentBlip != null && PersonalVehicle3.CurrentBlip.Exists())
                    {
                        if (Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
                        {
                            PersonalVehicle3.CurrentBlip.Scale = 0.5f;
                        }
                        else
                        {
                            PersonalVehicle3.CurrentBlip.Scale = 0f;
                        }
                    }
                }
                else
                {
                    if (Game.Player.Character.IsSittingInVehicle() && Game.Player.Character.CurrentVehicle.CurrentBlip.Exists() && Game.Player.Character.CurrentBlip.Color == VehBlipColor && Game.Player.Character.CurrentBlip.Sprite == BlipSprite.BigCircleOutline && Game.Player.Character.CurrentVehicle != PersonalVehicle3)
                    {
                        Game.Player.Character.CurrentBlip.Remove();
                    }
                }

                // Repeats the existence check after the blip code, before the release step below
                // reads the fields.
                if (PersonalVehicle1 != null && !PersonalVehicle1.Exists())
                {
                    PersonalVehicle1 = null;
                }
                if (PersonalVehicle2 != null && !PersonalVehicle2.Exists())
                {
                    PersonalVehicle2 = null;
                }
                if (PersonalVehicle3 != null && !PersonalVehicle3.Exists())
                {
                    PersonalVehicle3 = null;
                }

                // During a player switch, a screen fade or a cutscene, every slot is released.
                // Each blip is removed if present, each entity is marked as no longer needed if it
                // exists, and all three fields are set to null. The 5-second block does not call
                // PersonalVehicleCheck under the same conditions.
                if (Function.Call<bool>(Hash.IS_PLAYER_SWITCH_IN_PROGRESS) || Game.IsScreenFadingIn || Game.IsScreenFadingOut || Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                {
                    // Each step is guarded on its own: the field may be null, the blip may be
                    // gone, and the entity may already have been deleted by the game.
                    if (PersonalVehicle1 != null)
                    {
                        if (PersonalVehicle1.CurrentBlip.Exists())
                        {
                            PersonalVehicle1.CurrentBlip.Remove();
                        }
                        if (PersonalVehicle1.Exists())
                        {
                            PersonalVehicle1.MarkAsNoLongerNeeded();
                        }
                    }
                    if (PersonalVehicle2 != null)
                    {
                        if (PersonalVehicle2.CurrentBlip.Exists())
                        {
                            PersonalVehicle2.CurrentBlip.Remove();
                        }
                        if (PersonalVehicle2.Exists())
                        {
                            PersonalVehicle2.MarkAsNoLongerNeeded();
                        }
                    }
                    if (PersonalVehicle3 != null)
                    {
                        if (PersonalVehicle3.CurrentBlip.Exists())
                        {
                            PersonalVehicle3.CurrentBlip.Remove();
                        }
                        if (PersonalVehicle3.Exists())
                        {
                            PersonalVehicle3.MarkAsNoLongerNeeded();
                        }
                    }
                    // Cleared unconditionally, including slots that were already null.
                    PersonalVehicle1 = null;
                    PersonalVehicle2 = null;
                    PersonalVehicle3 = null;
                }
            }



            // Everything from here to the end of OnTick runs every tick, but only while this
            // native call returns true for the player: the crosshair, the three key handlers and
            // the selection raycast. While it is false, the selection is not refreshed here; it is
            // cleared only by the 7-unit distance rule in the 1-second block.
            if (Function.Call<bool>((Hash)0x2AFE52F782F25775, Game.Player.Character))
            {
                // SHOW_CROSSHAIR defaults to true. Component 14 is requested for this frame only,
                // so the request repeats on every tick the gate holds.
                if (settings.GetValue<bool>("SETTINGS", "SHOW_CROSSHAIR", true))
                {
                    Function.Call((Hash)0xEA7F0AD7E9BA676F);
                    Function.Call(Hash.SHOW_HUD_COMPONENT_THIS_FRAME, 14);
                }


            //////////////////Mileage tracker and wanted status//////////////////
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_PRESSED, 0, settings.GetValue<int>("SETTINGS", "SHOW_MPH_TRAVELLED", 37)))
                {
                    // The mileage key, SHOW_MPH_TRAVELLED, defaults to control 37. Inside this
                    // branch the native call with hash 0x95C9E72F3D7DEC9B always gets argument 2
                    // and the key sound always plays, even when no slot matches below.
                    Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);

                    Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");

                    // A slot is reported when it is the current selection or when the player sits
                    // in it. The null checks matter because closestCharVehicle == PersonalVehicle1
                    // is also true when both are null. The three slots are tested with separate
                    // ifs, so one press can post more than one notification.
                    if (closestCharVehicle == PersonalVehicle1 && closestCharVehicle != null && PersonalVehicle1 != null)
                    {
                        // Convert.ToInt32 rounds the stored float to the nearest integer, with
                        // ties going to the even value. Example: 1240.3 shows as 1240, 1240.5 as
                        // 1240 and 1241.5 as 1242.
                        int mileage = Convert.ToInt32(slot1.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        // VEHICLE_STOLEN is a shared field, overwritten with this slot's flag
                        // (default false) just before it is shown.
                        VEHICLE_STOLEN = slot1.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        // The feed post is built in a fixed order: begin, add the text component,
                        // end with the message text and icon, then the ticker call shows it. The
                        // two branches differ only in the colour code before the flag: ~r~ when
                        // stolen, ~g~ otherwise.
                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                    else if (Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle1))
                    {
                        int mileage = Convert.ToInt32(slot1.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        VEHICLE_STOLEN = slot1.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                    // Slot 2 uses the same two tests and the same notification, with slot2's data.
                    if (closestCharVehicle == PersonalVehicle2 && closestCharVehicle != null && PersonalVehicle2 != null)
                    {
                        int mileage = Convert.ToInt32(slot2.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        VEHICLE_STOLEN = slot2.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                    else if (Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle2))
                    {
                        int mileage = Convert.ToInt32(slot2.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        VEHICLE_STOLEN = slot2.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                    // Slot 3 uses the same two tests and the same notification, with slot3's data.
                    if (closestCharVehicle == PersonalVehicle3 && closestCharVehicle != null && PersonalVehicle3 != null)
                    {
                        int mileage = Convert.ToInt32(slot3.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        VEHICLE_STOLEN = slot3.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                    else if (Function.Call<bool>(Hash.IS_PED_SITTING_IN_VEHICLE, Game.Player.Character, PersonalVehicle3))
                    {
                        int mileage = Convert.ToInt32(slot3.GetValue<float>(section, "VEHICLE_KM_COUNTER", 0));
                        VEHICLE_STOLEN = slot3.GetValue<bool>(section, "VEHICLE_STOLEN", false);

                        Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "Personal Car");
                        Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "SaveMyCar by Alex Morgan.");
                        if (VEHICLE_STOLEN == true)
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~r~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        else
                        {
                            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT_WITH_CREW_TAG_AND_ADDITIONAL_ICON, "CHAR_MP_MECHANIC", "CHAR_MP_MECHANIC", true, 7, "Current car mileage: ", "~g~" + mileage + " ~w~mph ~w~Wanted status: ~g~" + VEHICLE_STOLEN.ToString() + "", 1.0f, "", 4, 7);
                        }
                        Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "COLLECTED", "HUD_AWARDS");
                    }
                }
             /////////////////////////////////////////


            ////Lock/Unlock////
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_PRESSED, 0, settings.GetValue<int>("SETTINGS", "LOCK_UNLOCK_CAR", 72)))
                {
                    // The lock key, LOCK_UNLOCK_CAR, defaults to control 72. On foot with a
                    // selection, only saved vehicles are toggled, so an unsaved selection makes
                    // the press do nothing. The else branch runs whenever there is no selection or
                    // the player is seated, and then toggles the vehicle the player sits in, saved
                    // or not.
                    if (closestCharVehicle != null && !Game.Player.Character.IsSittingInVehicle())
                    {
                        if (closestCharVehicle == PersonalVehicle1 || closestCharVehicle == PersonalVehicle2 || closestCharVehicle == PersonalVehicle3)
                        {
                            // Both Locked and LockedForPlayer count as locked: they flip to
                            // Unlocked with the alarm off, and the native call with hash
                            // 0x95C9E72F3D7DEC9B gets 1. Any other status becomes Locked with the
                            // alarm armed through SET_VEHICLE_ALARM, and the call gets 2.
                            if (closestCharVehicle.LockStatus == VehicleLockStatus.Locked || closestCharVehicle.LockStatus == VehicleLockStatus.LockedForPlayer)
                            {
                                // UnsetAlarmSoundEffect runs before the lock status changes. On
                                // the locking path, SetAlarmSoundEffect runs only after the alarm
                                // is armed.
                                UnsetAlarmSoundEffect();
                                closestCharVehicle.LockStatus = VehicleLockStatus.Unlocked;
                                closestCharVehicle.HasAlarm = false;
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                            }
                            else
                            {
                                closestCharVehicle.LockStatus = VehicleLockStatus.Locked; // LockStatus 2
                                closestCharVehicle.HasAlarm = true;
                                Function.Call(Hash.SET_VEHICLE_ALARM, closestCharVehicle, true);
                                SetAlarmSoundEffect();
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                            }
                        }
                    }
                    else
                    {
                        // With no selection and the player on foot, this test fails and the press
                        // does nothing.
                        if (Game.Player.Character.IsSittingInVehicle() && Game.Player.Character.CurrentVehicle != null)
                        {
                            if (Game.Player.Character.CurrentVehicle.LockStatus == VehicleLockStatus.Locked || Game.Player.Character.CurrentVehicle.LockStatus == VehicleLockStatus.LockedForPlayer)
                            {
                                UnsetAlarmSoundEffect();
                                Game.Player.Character.CurrentVehicle.LockStatus = VehicleLockStatus.Unlocked;
                                Game.Player.Character.CurrentVehicle.HasAlarm = false;
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                            }
                            else
                            {
                                Game.Player.Character.CurrentVehicle.LockStatus = VehicleLockStatus.Locked;
                                Game.Player.Character.CurrentVehicle.HasAlarm = true;
                                Function.Call(Hash.SET_VEHICLE_ALARM, Game.Player.Character.CurrentVehicle, true);
                                SetAlarmSoundEffect();
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                            }
                        }
                    }
                }
            //////////////////Save remove//////////////////
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_PRESSED, 0, settings.GetValue<int>("SETTINGS", "SAVE_REMOVE_CAR_BUTTON", 131)))
                {
                    // The save/remove key, SAVE_REMOVE_CAR_BUTTON, defaults to control 131 and
                    // acts only on the selection. With nothing selected, the press does nothing.
                    if (closestCharVehicle != null)
                    {
                        // The selection's blip is removed first, and CharacterDetectionFunction
                        // runs before any slot data is compared or written.
                        if (closestCharVehicle.CurrentBlip != null)
                        {
                            closestCharVehicle.CurrentBlip.Remove();
                        }

                        CharacterDetectionFunction();

                        // Slot choice compares the selection's model hash with each slot's stored
                        // VEHICLE_MODEL, read as uint and cast to int to match Model.Hash. In the
                        // default unchecked context, a stored value above int.MaxValue wraps to a
                        // negative int. The first slot whose model matches picks the branch, and
                        // plates then tell apart slots holding the same model.
                        if (closestCharVehicle.Model.Hash == (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                        {
                            // When no other slot shares this model or this plate, slot 1 is the
                            // only candidate. It is written at once, after the native call gets 1
                            // and the key sound plays.
                            if (closestCharVehicle.Model.Hash != (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) && closestCharVehicle.Model.Hash != (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot2.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "") && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot3.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                            {
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                WriteVehicleData(1);
                            }
                            else
                            {

                                // Otherwise the plate decides: an exact model and plate match in
                                // slot 2, then in slot 3, then in slot 1, is written. Example:
                                // slots 1 and 2 store the same model and the plate matches slot
                                // 2's, so WriteVehicleData(2) runs, without the native call or
                                // sound. If no slot matches on both, nothing is written.
                                if (closestCharVehicle.Model.Hash == (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot2.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(2);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot3.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(3);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                                {
                                    if (Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot1.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                    {
                                        Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                        WriteVehicleData(1);
                                    }
                                }
                            }
                        }
                        else if (closestCharVehicle.Model.Hash == (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                        {
                            // Slot 2 branch, reached when slot 1's model differs. It applies the
                            // same rules, with slot 2 as the first candidate and slots 1 and 3 as
                            // the others; a lone match gives the native call argument 2.
                            if (closestCharVehicle.Model.Hash != (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) && closestCharVehicle.Model.Hash != (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot1.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "") && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot3.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                            {
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                WriteVehicleData(2);
                            }
                            else
                            {

                                if (closestCharVehicle.Model.Hash == (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot1.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(1);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot3.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(3);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                                {
                                    if (Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot2.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                    {
                                        Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);
                                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                        WriteVehicleData(2);
                                    }
                                }
                            }
                        }
                        else if (closestCharVehicle.Model.Hash == (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                        {
                            // Slot 3 branch, with the same rules, slot 3 as the first candidate
                            // and argument 3 for the native call on a lone match.
                            if (closestCharVehicle.Model.Hash != (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) && closestCharVehicle.Model.Hash != (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot2.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "") && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) != slot1.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                            {
                                Function.Call((Hash)0x95C9E72F3D7DEC9B, 3);
                                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                WriteVehicleData(3);
                            }
                            else
                            {
                                if (closestCharVehicle.Model.Hash == (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot2.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(2);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) && Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot1.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                {
                                    WriteVehicleData(1);
                                }

                                else if (closestCharVehicle.Model.Hash == (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                                {
                                    if (Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, closestCharVehicle) == slot3.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", ""))
                                    {
                                        Function.Call((Hash)0x95C9E72F3D7DEC9B, 3);
                                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                        WriteVehicleData(3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A model found in no slot is a new vehicle and goes to the first free
                            // slot in the order 1, 2, 3. Example: slot 1 full, slot 2 empty and
                            // slot 3 full gives slot 2. When all three are full, slot 1 is chosen.
                            if (closestCharVehicle.Model.Hash != (int)slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) && closestCharVehicle.Model.Hash != (int)slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) && closestCharVehicle.Model.Hash != (int)slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0))
                            {
                                // The string read with a null default detects a missing key. The
                                // uint read then treats a stored 0 as empty too, so both count as
                                // a free slot.
                                if (slot1.GetValue(section, "VEHICLE_MODEL", null) != null && slot1.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
                                {
                                    if (slot2.GetValue(section, "VEHICLE_MODEL", null) != null && slot2.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
                                    {
                                        if (slot3.GetValue(section, "VEHICLE_MODEL", null) != null && slot3.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0)
                                        {
                                            Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                            WriteVehicleData(1);
                                        }
                                        else
                                        {
                                            Function.Call((Hash)0x95C9E72F3D7DEC9B, 3);
                                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                            WriteVehicleData(3);
                                        }
                                    }
                                    else
                                    {
                                        Function.Call((Hash)0x95C9E72F3D7DEC9B, 2);
                                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                        WriteVehicleData(2);
                                    }
                                }
                                else
                                {
                                    Function.Call((Hash)0x95C9E72F3D7DEC9B, 1);
                                    Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Phone_Generic_Key_01", "HUD_MINIGAME_SOUNDSET");
                                    WriteVehicleData(1);
                                }
                            }
                        }
                    }
                }
            ////////////////////////////////////////////



                //Closest vehicle and hint string check
                Vector3 point = Function.Call<Vector3>(Hash.GET_GAMEPLAY_CAM_COORD);
                // The ray starts at the gameplay camera and follows its view. The rotation's X is
                // used as pitch and its Z as yaw, both in degrees.
                Vector3 rotation = Function.Call<Vector3>(Hash.GET_GAMEPLAY_CAM_ROT);
                // Scales the degree angles to radians for Math.Sin and Math.Cos.
                double yaw = rotation.Z * 0.0174532924f;
                double pitch = rotation.X * 0.0174532924f;
                double cosPitch = Math.Abs(Math.Cos(pitch));
                // Unit direction: the horizontal part is scaled by cos(pitch) and the vertical
                // part is sin(pitch). Example: yaw 0 and pitch 0 give (0, 1, 0); yaw 90 gives (-1,
                // 0, 0); pitch 30 at yaw 0 gives about (0, 0.87, 0.5).
                Vector3 dir = new Vector3((float)(-(float)Math.Sin(yaw) * cosPitch), (float)(Math.Cos(yaw) * cosPitch), (float)Math.Sin(pitch));
                // The ray runs 1000 units along that direction and can hit any kind of entity.
                RaycastResult raycastResult = World.Raycast(point, point + (dir * 1000f), IntersectOptions.Everything);
                // A point 3 units in front of the player, in the character's own coordinates, used
                // as the centre of the nearest-vehicle search.
                Vector3 AheadOfPlayer = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, 3.0f, 0));

                
                // A vehicle is selected only when it is both the entity the ray hits and the
                // closest vehicle within 10 units of that point. When the ray hits nothing and no
                // vehicle is near, both sides are null and equal, so the null test stops an empty
                // selection.
                if (raycastResult.HitEntity == World.GetClosestVehicle(AheadOfPlayer, 10.0f) && World.GetClosestVehicle(AheadOfPlayer, 10.0f) != null)
                {

                    Marker = true;
                    // Re-set on every tick the vehicle is looked at, which keeps the marker, the
                    // keys and the distance rule working on it.
                    closestCharVehicle = World.GetClosestVehicle(AheadOfPlayer, 10.0f);


                    // HINT_TOGGLE defaults to true. The hint is rebuilt each tick from the three
                    // key settings, so a changed setting shows at once. Casting to Inputs and
                    // calling ToString gives the member name for 37, 72, 76 and 131; any other
                    // number prints as digits, so 45 yields ~45~.
                    if (settings.GetValue<bool>("Settings", "HINT_TOGGLE", true))
                    {
                        int SaveRemove = settings.GetValue<int>("SETTINGS", "SAVE_REMOVE_CAR_BUTTON", 131);
                        string SaveRemoveHint = ((Inputs)SaveRemove).ToString();
                        int LockUnlock = settings.GetValue<int>("SETTINGS", "LOCK_UNLOCK_CAR", 72);
                        string LockUnlockHint = ((Inputs)LockUnlock).ToString();
                        int ShowMileage = settings.GetValue<int>("SETTINGS", "SHOW_MPH_TRAVELLED", 37);
                        string ShowMileageHint = ((Inputs)ShowMileage).ToString();

                        // An unsaved selection shows only the save prompt. A saved one shows Lock
                        // or Unlock by its current lock status, plus the remove and mileage
                        // prompts.
                        if (closestCharVehicle != PersonalVehicle1 && closestCharVehicle != PersonalVehicle2 && closestCharVehicle != PersonalVehicle3)
                        {
                            ShowHintString("~" + SaveRemoveHint + "~ ~g~Save ~w~car");
                        }
                        else
                        {

                            if (closestCharVehicle.LockStatus == VehicleLockStatus.Locked || closestCharVehicle.LockStatus == VehicleLockStatus.LockedForPlayer)
                            {
                                ShowHintString("~" + LockUnlockHint + "~ ~w~Unlock~" + SaveRemoveHint + "~ ~r~Remove ~" + ShowMileageHint + "~ ~w~mileage");
                            }
                            else
                            {
                                ShowHintString("~" + LockUnlockHint + "~ ~w~Lock~" + SaveRemoveHint + "~ ~r~Remove ~" + ShowMileageHint + "~ ~w~mileage");
                            }
                        }
                    }
                } 
                else
                {
                    // Looking away clears both the flag and the selection on the next tick the
                    // gate holds.
                    Marker = false;
                    closestCharVehicle = null;
                }
            }
        }

        /// <summary>
        /// Shows the text as the game's help text in the top-left box, built like the feed
        /// notifications: begin with "STRING", add the text as a component, then display it.
        /// </summary>
        private void ShowHintString(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            // Called on every tick a vehicle is selected, so the help box is requested again each
            // frame instead of being shown once.
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, false, false, -1);
        }
    }

    /// <summary>
    /// The game's controls that the settings name, by their control numbers. A name between
    /// tildes in help text shows as that control's button.
    /// </summary>
    public enum Inputs
    {
        /// <summary>
        /// Default control for SHOW_MPH_TRAVELLED in OnTick.
        /// </summary>
        INPUT_SELECT_WEAPON = 37,
        /// <summary>
        /// Default control for LOCK_UNLOCK_CAR in OnTick.
        /// </summary>
        INPUT_VEH_BRAKE = 72,
        INPUT_VEH_HANDBRAKE = 76,
        /// <summary>
        /// Default control for SAVE_REMOVE_CAR_BUTTON in OnTick.
        /// </summary>
        INPUT_VEH_SUB_ASCEND = 131
    }
}
