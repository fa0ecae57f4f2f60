/*
 * Checks the save key with the phone out: what saving writes and shows, when nothing is selected,
 * which slot a model takes, and how the key on a saved car clears it.
 */
using System.IO;
using GTA;
using Xunit;

namespace SaveMyCar.Tests
{
    public class SaveTests : Game
    {
        [Fact]
        public void SavingACarLocksItAndWritesItsModelAndPlateUnderTheCharactersSection()
        {
            // PLAYER_ONE sends the save to the FRANKLINS section; the car at y 6 is within reach,
            // unlike the one at y 20 below.
            string shown = Play("character PLAYER_ONE", "vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "press 131", "wait 1000");

            Assert.Equal(VehicleLockStatus.Locked, Car(1).LockStatus);
            Assert.Equal(3078201489u, Slot(1).GetValue<uint>("FRANKLINS_SAVED_CAR", "VEHICLE_MODEL", 0));
            Assert.Equal("SMC123", Slot(1).GetValue("FRANKLINS_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Contains("Successfully saved", shown);
            Assert.Contains("sound: COLLECTED HUD_AWARDS", shown);
            Assert.True(Car(1).HasAlarm);
            Assert.Equal("Saved Car #1", Car(1).CurrentBlip.Name);
        }

        [Fact]
        public void LookingAtACarWithThePhoneOutShowsTheHintAndIcon()
        {
            string unsaved = Play("vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "wait 200");
            // World.Show prints a line shown every frame only when it changes or comes back after
            // a gap, so each hint appears once in the output and Contains is enough.
            string saved = Save(1);

            Assert.Contains("help: ~INPUT_VEH_SUB_ASCEND~ ~g~Save ~w~car", unsaved);
            Assert.Contains("texture: ./Scripts/SaveMyCar/Save.png", unsaved);
            Assert.Contains("help: ~INPUT_VEH_BRAKE~ ~w~Unlock~INPUT_VEH_SUB_ASCEND~ ~r~Remove ~INPUT_SELECT_WEAPON~ ~w~mileage", saved);
            Assert.Contains("texture: ./Scripts/SaveMyCar/Remove.png", saved);
        }

        [Fact]
        public void WithThePhoneAwayNothingIsSelectedOrSaved()
        {
            string shown = Play("vehicle ADDER SMC123 0 6 0", "look 1", "wait 200", "press 131", "wait 1000");

            // Without the phone out the press reaches nothing: no hint, no icon, and the slot has
            // no model key at all.
            Assert.DoesNotContain("help:", shown);
            Assert.DoesNotContain("texture:", shown);
            Assert.Null(Slot(1).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_MODEL"));
        }

        [Fact]
        public void ACarOutOfReachIsNotSelected()
        {
            // At y 20 the car is out of reach, where the other tests put theirs 6 out, so no hint
            // appears.
            string shown = Play("vehicle ADDER SMC123 0 20 0", "look 1", "phone on", "wait 200");

            Assert.DoesNotContain("help:", shown);
        }

        [Fact]
        public void NewModelsTakeTheFirstFreeSlotAndWhenAllAreFullSlotOne()
        {
            Play("vehicle ADDER A1 0 6 0", "vehicle BANSHEE B1 6 0 0", "vehicle COMET2 C1 0 -6 0", "vehicle INFERNUS D1 -6 0 0");
            Save(1);
            Save(2);
            Save(3);
            Save(4);

            // Four different models fill slots 1, 2 and 3; with those full, the fourth overwrites
            // slot 1, so A1 is gone.
            Assert.Equal("D1", Slot(1).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Equal("B1", Slot(2).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Equal("C1", Slot(3).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
        }

        [Fact]
        public void AModelAlreadySavedGoesBackIntoItsSlot()
        {
            Play("vehicle BANSHEE B1 6 0 0", "vehicle ADDER A1 0 6 0", "vehicle ADDER A2 -6 0 0");
            Save(1);
            Save(2);
            Save(3);

            Assert.Equal("B1", Slot(1).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            // A2 has the same model as A1, so it replaces A1 in slot 2 and slot 3 stays empty.
            Assert.Equal("A2", Slot(2).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Null(Slot(3).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_MODEL"));
        }

        [Fact]
        public void TheKeyRemovesASavedCarWhoseModelAnotherSlotAlsoHolds()
        {
            // Both slots hold the same model number at different places; the 6000 ms wait lets the
            // script bring the cars in before the key is pressed on car 1.
            File.WriteAllText("scripts/SaveMyCar/slot1.ini", "[MICHAELES_SAVED_CAR]\nVEHICLE_MODEL = 3078201489\nVEHICLE_NUMBER_PLATE_TEXT = A1\nVEHICLE_POSITION_Y = 6\n");
            File.WriteAllText("scripts/SaveMyCar/slot2.ini", "[MICHAELES_SAVED_CAR]\nVEHICLE_MODEL = 3078201489\nVEHICLE_NUMBER_PLATE_TEXT = A2\nVEHICLE_POSITION_X = 6\n");
            Start();
            Play("wait 6000");

            string shown = Save(1);

            Assert.Contains("Successfully deleted", shown);
            // The default of 1 fails the check if the key is missing, so the cleared slot must
            // hold model 0.
            Assert.Equal(0u, Slot(1).GetValue<uint>("MICHAELES_SAVED_CAR", "VEHICLE_MODEL", 1));
            Assert.Equal("A2", Slot(2).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
        }

        [Fact]
        public void TheKeyOnASavedCarUnlocksItLetsItGoAndClearsItsSlot()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);
            // The car is still in view with the phone out from Save, so this second press acts on
            // the saved car.
            string shown = Play("press 131", "wait 1000");

            Assert.Contains("Successfully deleted", shown);
            Assert.Contains("blip removed from vehicle 1", shown);
            Assert.Equal(VehicleLockStatus.Unlocked, Car(1).LockStatus);
            Assert.False(Car(1).HasAlarm);
            Assert.Equal(0u, Slot(1).GetValue<uint>("MICHAELES_SAVED_CAR", "VEHICLE_MODEL", 1));
            Assert.False(Car(1).CurrentBlip.Exists());
        }
    }
}
