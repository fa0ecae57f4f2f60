/*
 * Tracks up to three saved personal vehicles for a GTA V script, each slot backed by its own ini
 * file, with one section per player character. The constructor hooks OnTick, and the per-frame
 * work runs from there. CharacterDetectionFunction picks the ini section and blip colour from the
 * player's model. PersonalVehicleCheck then finds a world vehicle matching that slot's saved
 * model, plate and colours and adopts it, or calls VehicleLoadFunction to spawn it, and finally
 * moves loadInt to the next slot. The two sound helpers play lock.wav and beep.wav through NAudio,
 * with volume taken from the main settings file.
 */
using GTA;
using GTA.Native;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using NAudio.Wave;

namespace SaveMyCar
{
    public partial class SaveMyCar : Script
    {
        ScriptSettings config;
        /// <summary>
        /// Points at the settings of whichever slot PersonalVehicleCheck is handling; it is
        /// reassigned at the start of each call.
        /// </summary>
        ScriptSettings configCheck;

        /// <summary>
        /// Calls the native with this hash on the given string and returns its int result;
        /// CharacterDetectionFunction compares that result with the player's model hash.
        /// </summary>
        int GetHashKey(string value) => Function.Call<int>((Hash)0xD24D37CC275948CC, value);

        /// <summary>
        /// Loaded once when the script is constructed; the sound helpers read GLOBAL VOLUME DOWN
        /// from it.
        /// </summary>
        ScriptSettings settings = ScriptSettings.Load("scripts/SaveMyCar/SaveMyCar.ini");
        /// <summary>
        /// One ini file per slot; inside each file the section is chosen per character, so each
        /// character has its own car in every slot.
        /// </summary>
        ScriptSettings slot1 = ScriptSettings.Load("scripts/SaveMyCar/slot1.ini");
        ScriptSettings slot2 = ScriptSettings.Load("scripts/SaveMyCar/slot2.ini");
        ScriptSettings slot3 = ScriptSettings.Load("scripts/SaveMyCar/slot3.ini");

        /// <summary>
        /// Slot number to handle next; PersonalVehicleCheck always leaves it at the following slot,
        /// cycling 1, 2, 3, 1.
        /// </summary>
        int loadInt = 1;

        /// <summary>
        /// While a slot's flag is true, PersonalVehicleCheck skips its last-element branch for that
        /// slot, so no spawn is triggered from the scan.
        /// </summary>
        bool loading1 = false;
        bool loading2 = false;
        bool loading3 = false;

        /// <summary>
        /// Per-vehicle property fields; their names match ini keys read below, such as
        /// VEHICLE_MODEL, VEHICLE_NUMBER_PLATE_TEXT and VEHICLE_MOD_COLOR_1.
        /// </summary>
        VehicleHash VEHICLE_MODEL;
        float VEHICLE_ENVEFF_SCALE;
        int VEHICLE_MOD_1, VEHICLE_MOD_2, VEHICLE_MOD_3, VEHICLE_MOD_4, VEHICLE_MOD_5, VEHICLE_MOD_6, VEHICLE_MOD_7, VEHICLE_MOD_8, VEHICLE_MOD_9, VEHICLE_MOD_10,
            VEHICLE_MOD_11,VEHICLE_MOD_12, VEHICLE_MOD_13, VEHICLE_MOD_14, VEHICLE_MOD_15, VEHICLE_MOD_16, VEHICLE_MOD_17, VEHICLE_MOD_18, VEHICLE_MOD_19, VEHICLE_MOD_20,
            VEHICLE_MOD_21, VEHICLE_MOD_22, VEHICLE_MOD_23, VEHICLE_MOD_24, VEHICLE_MOD_25, VEHICLE_MOD_26, VEHICLE_MOD_27, VEHICLE_MOD_28, VEHICLE_MOD_29, VEHICLE_MOD_30,
            VEHICLE_MOD_31, VEHICLE_MOD_32, VEHICLE_MOD_33, VEHICLE_MOD_34, VEHICLE_MOD_35, VEHICLE_MOD_36, VEHICLE_MOD_37, VEHICLE_MOD_38, VEHICLE_MOD_39, VEHICLE_MOD_40,
            VEHICLE_MOD_41, VEHICLE_MOD_42;
        bool VEHICLE_TURBO = false;
        bool VEHICLE_XENON = false;
        VehicleLockStatus VEHICLE_DOORS_LOCK;
        bool VEHICLE_TIRESMOKE = false;
        Color VEHICLE_TIRESMOKE_COLOR;
        bool VEHICLE_NEON_BACK, VEHICLE_NEON_FRONT, VEHICLE_NEON_LEFT, VEHICLE_NEON_RIGHT;
        Color VEHICLE_NEON_LIGHTS_COLOUR;
        bool VEHICLE_ALARM = false;
        VehicleColor VEHICLE_MOD_COLOR_1;
        VehicleColor VEHICLE_MOD_COLOR_2;
        VehicleColor VEHICLE_MOD_PEARLESCENT_COLOR;
        int VEHICLE_EXTRA_COLOURS;
        VehicleColor VEHICLE_TRIM_COLOUR;
        VehicleColor VEHICLE_DASHBOARD_COLOUR;
        int VEHICLE_MOD_KIT;
        string VEHICLE_NUMBER_PLATE_TEXT;
        int VEHICLE_NUMBER_PLATE_TEXT_INDEX;
        float VEHICLE_DIRT_LEVEL;
        float VEHICLE_POSITION_X, VEHICLE_POSITION_Y, VEHICLE_POSITION_Z;
        float VEHICLE_ROTATION_X, VEHICLE_ROTATION_Y, VEHICLE_ROTATION_Z;
        VehicleWindowTint VEHICLE_WINDOW_TINT;
        bool VEHICLE_WINDSHIELD = true;
        bool VEHICLE_REAR_WINDOW = true;
        float VEHICLE_BODY_HEALTH;
        float VEHICLE_ENGINE_HEALTH;
        bool VEHICLE_LEFT_HEADLIGHT, VEHICLE_RIGHT_HEADLIGHT, VEHICLE_FRONT_BUMPER, VEHICLE_REAR_BUMPER, VEHICLE_LEFT_WINDOW, VEHICLE_RIGHT_WINDOW, VEHICLE_LEFT_REAR_WINDOW,
            VEHICLE_RIGHT_REAR_WINDOW, VEHICLE_ENGINE_STAT, VEHICLE_HEADLIGHTS_STAT, VEHICLE_STOLEN = false;
        bool VEHICLE_LEFT_DOOR, VEHICLE_RIGHT_DOOR, VEHICLE_REAR_LEFT_DOOR, VEHICLE_REAR_RIGHT_DOOR, VEHICLE_BONNET, VEHICLE_TRUNK;
        bool VEHICLE_LEFT_DOOR_OPEN, VEHICLE_RIGHT_DOOR_OPEN, VEHICLE_REAR_LEFT_DOOR_OPEN, VEHICLE_REAR_RIGHT_DOOR_OPEN, VEHICLE_BONNET_OPEN, VEHICLE_TRUNK_OPEN;
        bool VEHICLE_TIRE_1, VEHICLE_TIRE_2, VEHICLE_TIRE_3, VEHICLE_TIRE_4, VEHICLE_TIRE_5, VEHICLE_TIRE_6;
        float VEHICLE_FUEL_LEVEL;
        float VEHICLE_KM_COUNTER;

        Random rnd = new Random();

        /// <summary>
        /// Vehicle currently held by each slot. PersonalVehicleCheck sets it when a matching world
        /// car is adopted, and resets it to null when the held car no longer exists.
        /// </summary>
        Vehicle PersonalVehicle1 = null;
        Vehicle PersonalVehicle2 = null;
        Vehicle PersonalVehicle3 = null;

        float km_counter1 = 0f;
        float km_counter2 = 0f;
        float km_counter3 = 0f;

        int MarkerGameTimeRef = 0;
        int GameTimeRefCheck = 0;

        bool VehicleChecked;

        bool Marker = false;

        int GameTimeRef = 0;

        /// <summary>
        /// Last World.GetAllVehicles result for each slot's model, stored back by
        /// PersonalVehicleCheck; null until a slot has stored one.
        /// </summary>
        Vehicle[] PersonalVehicleCheckArr1;
        Vehicle[] PersonalVehicleCheckArr2;
        Vehicle[] PersonalVehicleCheckArr3;

        Vehicle closestCharVehicle = null;
        /// <summary>
        /// Ini section for the current character, set by CharacterDetectionFunction; it must be set
        /// before any slot key is read.
        /// </summary>
        string section = null;

        bool firstDetection = true;

        /// <summary>
        /// Blip colour chosen together with section: blue, green, red or white.
        /// </summary>
        BlipColor VehBlipColor;

        public SaveMyCar()
        {
            // Every behaviour of the script is driven from this per-frame handler.
            Tick += OnTick;
        }
        /// <summary>
        /// Shared by both sound helpers; each playback overwrites these references with new
        /// instances, so only the most recent reader, channel and output are held.
        /// </summary>
        WaveFileReader WavereaderDown;
        WaveChannel32 wavechanDown;
        DirectSoundOut DSODown;

        float volumeDown;
        /// <summary>
        /// Plays lock.wav, then beep.wav, waits 250 ms and plays beep.wav again. Play does not
        /// block, so the lock sound and the first beep start almost together, and the Wait sets the
        /// gap before the second beep. If a file is missing, a subtitle names it and the rest still
        /// runs.
        /// </summary>
        private void SetAlarmSoundEffect()
        {
            if (File.Exists("scripts/SaveMyCar/lock.wav"))
            {
                WavereaderDown = new WaveFileReader("scripts/SaveMyCar/lock.wav");
                wavechanDown = new WaveChannel32(WavereaderDown);
                // The default of 30 is used when the key is absent.
                volumeDown = settings.GetValue<float>("SETTINGS", "GLOBAL VOLUME DOWN", 30f);
                DSODown = new DirectSoundOut();
                DSODown.Init(wavechanDown);
                DSODown.Init(wavechanDown);
                // The setting is a percentage: 30 becomes a channel volume of 0.3.
                wavechanDown.Volume = volumeDown / 100f;
                DSODown.Play();
            }
            else
            {
                UI.ShowSubtitle("lock.wav is not found!");
            }

            if (File.Exists("scripts/SaveMyCar/beep.wav"))
            {
                WavereaderDown = new WaveFileReader("scripts/SaveMyCar/beep.wav");
                wavechanDown = new WaveChannel32(WavereaderDown);
                volumeDown = settings.GetValue<float>("SETTINGS", "GLOBAL VOLUME DOWN", 30f);
                DSODown = new DirectSoundOut();
                DSODown.Init(wavechanDown);
                DSODown.Init(wavechanDown);
                wavechanDown.Volume = volumeDown / 100f;
                DSODown.Play();
            }
            else
            {
                UI.ShowSubtitle("beep.wav is not found!");
            }
            // Wait yields this script for the given milliseconds while the game keeps running.
            Wait(250);

            if (File.Exists("scripts/SaveMyCar/beep.wav"))
            {
                WavereaderDown = new WaveFileReader("scripts/SaveMyCar/beep.wav");
                wavechanDown = new WaveChannel32(WavereaderDown);
                volumeDown = settings.GetValue<float>("SETTINGS", "GLOBAL VOLUME DOWN", 30f);
                DSODown = new DirectSoundOut();
                DSODown.Init(wavechanDown);
                DSODown.Init(wavechanDown);
                wavechanDown.Volume = volumeDown / 100f;
                DSODown.Play();
            }
            else
            {
                UI.ShowSubtitle("beep.wav is not found!");
            }
        }

        /// <summary>
        /// Plays lock.wav, then after a 200 ms wait plays a single beep; a missing file only shows
        /// a subtitle.
        /// </summary>
        private void UnsetAlarmSoundEffect()
        {
            if (File.Exists("scripts/SaveMyCar/lock.wav"))
            {
                WavereaderDown = new WaveFileReader("scripts/SaveMyCar/lock.wav");
                wavechanDown = new WaveChannel32(WavereaderDown);
                volumeDown = settings.GetValue<float>("SETTINGS", "GLOBAL VOLUME DOWN", 30f);
                DSODown = new DirectSoundOut();
                DSODown.Init(wavechanDown);
                DSODown.Init(wavechanDown);
                wavechanDown.Volume = volumeDown / 100f;
                DSODown.Play();
            }
            else
            {
                UI.ShowSubtitle("lock.wav is not found!");
            }
            Wait(200);

            if (File.Exists("scripts/SaveMyCar/beep.wav"))
            {
                WavereaderDown = new WaveFileReader("scripts/SaveMyCar/beep.wav");
                wavechanDown = new WaveChannel32(WavereaderDown);
                volumeDown = settings.GetValue<float>("SETTINGS", "GLOBAL VOLUME DOWN", 30f);
                DSODown = new DirectSoundOut();
                DSODown.Init(wavechanDown);
                DSODown.Init(wavechanDown);
                wavechanDown.Volume = volumeDown / 100f;
                DSODown.Play();
            }
            else
            {
                UI.ShowSubtitle("beep.wav is not found!");
            }
        }

        /// <summary>
        /// Each of the three character models sets its own section and blip colour, for example the
        /// PLAYER_ONE model gives FRANKLINS_SAVED_CAR and green. The last test catches any other
        /// model, so section is never left at a previous character's value.
        /// </summary>
        private void CharacterDetectionFunction()
        {
            if(Game.Player.Character.Model.Hash == GetHashKey("PLAYER_ZERO"))
            {
                section = "MICHAELES_SAVED_CAR";
                VehBlipColor = BlipColor.Blue;
            }
            if (Game.Player.Character.Model.Hash == GetHashKey("PLAYER_ONE"))
            {
                section = "FRANKLINS_SAVED_CAR";
                VehBlipColor = BlipColor.Green;
            }
            if (Game.Player.Character.Model.Hash == GetHashKey("PLAYER_TWO"))
            {
                section = "TREVORS_SAVED_CAR";
                VehBlipColor = BlipColor.Red;
            }
            if (Game.Player.Character.Model.Hash != GetHashKey("PLAYER_ZERO") && Game.Player.Character.Model.Hash != GetHashKey("PLAYER_ONE") && Game.Player.Character.Model.Hash != GetHashKey("PLAYER_TWO"))
            {
                section = "COMMON_SAVED_CAR";
                VehBlipColor = BlipColor.White;
            }
            // Yields 10 ms before the caller goes on to read the ini with the new section.
            Wait(10);
        }
        /// <summary>
        /// Handles slot i, which is expected to be 1, 2 or 3. It scans the world for the saved car,
        /// adopts a match or spawns the car through VehicleLoadFunction, copies the results back to
        /// that slot's fields, and moves loadInt on.
        /// </summary>
        private void PersonalVehicleCheck(int i)
        {
            // Local copies of the slot's fields, so the rest of the method can work on one slot
            // without repeating i tests; each change is written back explicitly per slot.
            Vehicle[] PersonalVehicleCheckArr = null;
            Vehicle PersonalVehicle = null;

            if (i==1)
            {
                configCheck = slot1;
                PersonalVehicle = PersonalVehicle1;
                PersonalVehicleCheckArr = PersonalVehicleCheckArr1;
            }
            if(i==2)
            {
                configCheck = slot2;
                PersonalVehicle = PersonalVehicle2;
                PersonalVehicleCheckArr = PersonalVehicleCheckArr2;
            }
            if (i == 3)
            {
                configCheck = slot3;
                PersonalVehicle = PersonalVehicle3;
                PersonalVehicleCheckArr = PersonalVehicleCheckArr3;
            }
            // Must run before the reads below, since every key is looked up in the character's
            // section.
            CharacterDetectionFunction();

            // A scan only runs when the section has a VEHICLE_MODEL value that is not zero as a
            // uint; otherwise the method goes straight to the null and empty checks with the
            // slot's stored array.
            if (configCheck.GetValue(section, "VEHICLE_MODEL", null) != null && configCheck.GetValue<uint>(section, "VEHICLE_MODEL", 0) != 0) {
                // The explicit uint-to-int cast keeps the bit pattern, so model hashes above
                // int.MaxValue become negative ints rather than failing.
                PersonalVehicleCheckArr = World.GetAllVehicles((int)configCheck.GetValue<uint>(section, "VEHICLE_MODEL", 0));
                // Each vehicle of the saved model is compared in turn; the last element also
                // decides whether a spawn is needed.
                for (int j = 0; j < PersonalVehicleCheckArr.Length; j++)
                {
                    // A car counts as the saved one only if its plate text and its pearlescent,
                    // primary and secondary colours all equal the saved values; a missing colour
                    // key defaults to MetallicFrostWhite.
                    if (Function.Call<string>(Hash.GET_VEHICLE_NUMBER_PLATE_TEXT, PersonalVehicleCheckArr[j]) == configCheck.GetValue<string>(section, "VEHICLE_NUMBER_PLATE_TEXT", "")
                         && PersonalVehicleCheckArr[j].PearlescentColor == configCheck.GetValue<VehicleColor>(section, "VEHICLE_MOD_PEARLESCENT_COLOR", VehicleColor.MetallicFrostWhite)
                         && PersonalVehicleCheckArr[j].PrimaryColor == configCheck.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_1", VehicleColor.MetallicFrostWhite)
                         && PersonalVehicleCheckArr[j].SecondaryColor == configCheck.GetValue<VehicleColor>(section, "VEHICLE_MOD_COLOR_2", VehicleColor.MetallicFrostWhite))
                    {
                        // The loop does not stop on a match, so if several cars match, the last
                        // one in the array ends up in the slot.
                        PersonalVehicle = PersonalVehicleCheckArr[j];
                        if (i == 1) { PersonalVehicle1 = PersonalVehicleCheckArr[j]; PersonalVehicleCheckArr1 = PersonalVehicleCheckArr; }
                        if (i == 2) { PersonalVehicle2 = PersonalVehicleCheckArr[j]; PersonalVehicleCheckArr2 = PersonalVehicleCheckArr; }
                        if (i == 3) { PersonalVehicle3 = PersonalVehicleCheckArr[j]; PersonalVehicleCheckArr3 = PersonalVehicleCheckArr; }
                    }
                    else if (j == PersonalVehicleCheckArr.Length - 1)
                    {
                        // A car that does not match is acted on only when it is the last in the
                        // array, so a matching car anywhere in the array is adopted first. The
                        // loadingN flags skip this branch, so no respawn is attempted here while
                        // that slot is flagged as loading.
                        if (i == 1 && loading1 == false)
                        {
                            // The whole array has been scanned and nothing has been adopted, so
                            // the saved car is spawned.
                            if (PersonalVehicle == null)
                            {
                                // The break stops the scan once the car has been spawned.
                                VehicleLoadFunction(i);
                                loadInt = 2;
                                break;
                            }
                            // An earlier element matched, or the slot already holds its car.
                            // With the scan done, the array is wiped to null entries but keeps
                            // its length, and it is stored back on the slot field.
                            if (PersonalVehicleCheckArr != null && PersonalVehicleCheckArr.Length != 0) { Array.Clear(PersonalVehicleCheckArr, 0, PersonalVehicleCheckArr.Length); }
                            PersonalVehicleCheckArr1 = PersonalVehicleCheckArr;
                        }
                        if (i == 2 && loading2 == false)
                        {
                            if (PersonalVehicle == null)
                            {
                                VehicleLoadFunction(i);
                                loadInt = 3;
                                break;
                            }
                            if (PersonalVehicleCheckArr != null && PersonalVehicleCheckArr.Length != 0) { Array.Clear(PersonalVehicleCheckArr, 0, PersonalVehicleCheckArr.Length); }
                            PersonalVehicleCheckArr2 = PersonalVehicleCheckArr;
                        }
                        if (i == 3 && loading3 == false)
                        {
                            if (PersonalVehicle == null)
                            {
                                VehicleLoadFunction(i);
                                loadInt = 1;
                                break;
                            }
                            if (PersonalVehicleCheckArr != null && PersonalVehicleCheckArr.Length != 0) { Array.Clear(PersonalVehicleCheckArr, 0, PersonalVehicleCheckArr.Length); }
                            PersonalVehicleCheckArr3 = PersonalVehicleCheckArr;
                        }
                    }
                }
            }
            // Reached when the model search found no vehicles at all; Array.Clear on an empty
            // array changes nothing.
            if (PersonalVehicleCheckArr != null && PersonalVehicleCheckArr.Length == 0)
            {
                // No car is held, so the saved one is spawned. A held car that still exists is
                // left alone.
                if (PersonalVehicle == null)
                {
                    Array.Clear(PersonalVehicleCheckArr, 0, PersonalVehicleCheckArr.Length);
                    VehicleLoadFunction(i);
                }
                else if (PersonalVehicle != null && !PersonalVehicle.Exists())
                {
                    Array.Clear(PersonalVehicleCheckArr, 0, PersonalVehicleCheckArr.Length);
                    PersonalVehicle = null;
                    if (i == 1) { PersonalVehicle1 = PersonalVehicle; PersonalVehicleCheckArr1 = PersonalVehicleCheckArr; }
                    if (i == 2) { PersonalVehicle2 = PersonalVehicle; PersonalVehicleCheckArr2 = PersonalVehicleCheckArr; }
                    if (i == 3) { PersonalVehicle3 = PersonalVehicle; PersonalVehicleCheckArr3 = PersonalVehicleCheckArr; }
                    VehicleLoadFunction(i);
                }
            }
            else if (PersonalVehicleCheckArr == null )
            {
                if (PersonalVehicle == null)
                {
                    if (i == 1) { PersonalVehicle1 = PersonalVehicle; PersonalVehicleCheckArr1 = PersonalVehicleCheckArr; }
                    if (i == 2) { PersonalVehicle2 = PersonalVehicle; PersonalVehicleCheckArr2 = PersonalVehicleCheckArr; }
                    if (i == 3) { PersonalVehicle3 = PersonalVehicle; PersonalVehicleCheckArr3 = PersonalVehicleCheckArr; }
                    VehicleLoadFunction(i);
                }
                else if (PersonalVehicle != null && !PersonalVehicle.Exists())
                {
                    if (i == 1) { PersonalVehicle1 = PersonalVehicle; PersonalVehicleCheckArr1 = PersonalVehicleCheckArr; }
                    if (i == 2) { PersonalVehicle2 = PersonalVehicle; PersonalVehicleCheckArr2 = PersonalVehicleCheckArr; }
                    if (i == 3) { PersonalVehicle3 = PersonalVehicle; PersonalVehicleCheckArr3 = PersonalVehicleCheckArr; }
                    VehicleLoadFunction(i);
                }
            }
            // Every call ends here, including after the breaks above, so loadInt always points at
            // the next slot: i = 3 gives 1.
            if (i == 1) { loadInt = 2; }
            if (i == 2) { loadInt = 3; }
            if (i == 3) { loadInt = 1; }
        }
    }
}
