/*
 * Checks what the script keeps writing to a saved car's slot while it plays: position and damage
 * only under the right conditions, mileage, wear past the limit, and clearing the slot of a
 * wrecked car.
 */
using Xunit;

namespace SaveMyCar.Tests
{
    public class UpkeepTests : Game
    {
        const string Section = "MICHAELES_SAVED_CAR";

        [Fact]
        public void AStoppedCarSatInIsWrittenToItsSlotAgain()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);

            Play("enter 1", "at 40 30 0", "wait 5000");

            // The slot held x 0 from the save; 40 after the move shows the seated car was written
            // again.
            Assert.Equal(40, Slot(1).GetValue<float>(Section, "VEHICLE_POSITION_X", 0));
        }

        [Fact]
        public void AMovingCarSatInIsNotWrittenButAMovingBoatNearbyIs()
        {
            Play("vehicle ADDER SMC123 0 6 0", "vehicle SQUALO BOAT1 6 0 0 0 boat");
            Save(1);
            Save(2);

            Play("enter 1", "set 1 Speed 10", "set 2 Speed 10", "call 1 BurstTire 0", "call 2 BurstTire 0", "wait 5000");

            // With a default of true the check passes only if the key exists and is false: the
            // moving car's slot keeps the tyre as saved, while the boat's slot gets burst tyre 0
            // under VEHICLE_TIRE_1.
            Assert.False(Slot(1).GetValue<bool>(Section, "VEHICLE_TIRE_1", true));
            Assert.True(Slot(2).GetValue<bool>(Section, "VEHICLE_TIRE_1", false));
        }

        [Fact]
        public void AStoppedCarIsWrittenOnlyWithin25Units()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);

            // At y 40 the player is 34 units from the car at y 6, beyond 25; at y 20 the gap is
            // 14, within it.
            Play("at 0 40 0", "call 1 BurstTire 0", "wait 5000");
            Assert.False(Slot(1).GetValue<bool>(Section, "VEHICLE_TIRE_1", true));

            Play("at 0 20 0", "wait 5000");
            Assert.True(Slot(1).GetValue<bool>(Section, "VEHICLE_TIRE_1", false));
        }

        [Fact]
        public void EachSecondTheMileageGrowsBySpeedOver37()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);
            Play("wait 2000");
            float before = Slot(1).GetValue<float>(Section, "VEHICLE_KM_COUNTER", 0);

            Play("set 1 Speed 7.4", "wait 3000");
            float gained = Slot(1).GetValue<float>(Section, "VEHICLE_KM_COUNTER", 0) - before;

            // Over 3000 ms at speed 7.4 the gain must round to 6 or 8, the only even numbers
            // between 5.9 and 8.1.
            Assert.InRange(gained, 5.9f, 8.1f);
            Assert.Equal(0, System.Math.Round(gained) % 2);
        }

        [Fact]
        public void AtTheLimitAMovingCarsEngineDropsTo200AndItGetsDirtyAndWorn()
        {
            Settings("VEHICLE_MILEAGE_EXPLOTATION_LIMIT", "10000");
            Start();
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);
            Assert.Equal(1000, Car(1).EngineHealth);

            Play("set 1 Speed 20000", "wait 4000");

            Assert.Equal(200, Car(1).EngineHealth);
            Assert.Equal(15, Car(1).DirtLevel);
            Assert.Equal(1, Car(1).paintWear);
        }

        [Fact]
        public void AWreckedSavedCarIsLetGoAndItsSlotCleared()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);

            string shown = Play("set 1 Health 0", "wait 5000");

            Assert.Contains("Successfully deleted", shown);
            Assert.Equal(0u, Slot(1).GetValue<uint>(Section, "VEHICLE_MODEL", 1));
            Assert.Equal("0", Slot(1).GetValue(Section, "VEHICLE_KM_COUNTER"));
        }
    }
}
