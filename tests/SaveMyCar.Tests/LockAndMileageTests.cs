/*
 * Checks the lock key on a saved car in view and on the car the player sits in, and the mileage
 * key's readout of the slot.
 */
using GTA;
using Xunit;

namespace SaveMyCar.Tests
{
    public class LockAndMileageTests : Game
    {
        [Fact]
        public void TheLockKeyTogglesASavedCarInView()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);

            // Saving left the car locked with its alarm on, so the first press unlocks it and the
            // second locks it again.
            Play("press 72");
            Assert.Equal(VehicleLockStatus.Unlocked, Car(1).LockStatus);
            Assert.False(Car(1).HasAlarm);

            Play("press 72");
            Assert.Equal(VehicleLockStatus.Locked, Car(1).LockStatus);
            Assert.True(Car(1).HasAlarm);
        }

        [Fact]
        public void OnFootTheLockKeyLeavesAnUnsavedCarAlone()
        {
            // The car is in view with the phone out but was never saved, so the press must leave
            // it unlocked.
            Play("vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "wait 200", "press 72");

            Assert.Equal(VehicleLockStatus.Unlocked, Car(1).LockStatus);
        }

        [Fact]
        public void TheLockKeyTogglesTheCarThePlayerSitsIn()
        {
            Play("vehicle ADDER SMC123 0 6 0", "enter 1", "phone on", "press 72");

            Assert.Equal(VehicleLockStatus.Locked, Car(1).LockStatus);
            Assert.True(Car(1).HasAlarm);
        }

        [Fact]
        public void TheMileageKeyShowsTheSlotsMileageAndWantedStatus()
        {
            Play("vehicle ADDER SMC123 0 6 0", "set 1 IsStolen true");
            Save(1);
            Play("wait 2000");
            float mileage = Slot(1).GetValue<float>("MICHAELES_SAVED_CAR", "VEHICLE_KM_COUNTER", 0);

            string shown = Play("press 37");

            Assert.InRange(mileage, 100, 9999);
            // Convert.ToInt32 rounds the stored float to the nearest whole number, ties to even,
            // which is how the shown text must carry it.
            Assert.Contains($"{System.Convert.ToInt32(mileage)} mph Wanted status: True", shown);
        }
    }
}
