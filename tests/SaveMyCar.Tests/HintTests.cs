/*
 * Checks that with the save, lock and mileage controls set in SaveMyCar.ini, the hints name those
 * controls and the presses act on them.
 */
using GTA;
using Xunit;

namespace SaveMyCar.Tests
{
    public class HintTests : Game
    {
        [Fact]
        public void TheHintNamesTheControlsThePressesRead()
        {
            Settings("SAVE_REMOVE_CAR_BUTTON", "72");
            Settings("LOCK_UNLOCK_CAR", "37");
            Settings("SHOW_MPH_TRAVELLED", "76");
            // Start runs again after the settings are appended, so the script created anew is the
            // one that meets them.
            Start();

            string unsaved = Play("vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "wait 200");
            string saved = Play("press 72", "wait 1000");
            string mileage = Play("press 76");
            Play("press 37");

            Assert.Contains("help: ~INPUT_VEH_BRAKE~ ~g~Save", unsaved);
            Assert.Contains("help: ~INPUT_SELECT_WEAPON~ ~w~Unlock~INPUT_VEH_BRAKE~ ~r~Remove ~INPUT_VEH_HANDBRAKE~ ~w~mileage", saved);
            Assert.Contains("Current car mileage", mileage);
            Assert.Equal(VehicleLockStatus.Unlocked, Car(1).LockStatus);
        }
    }
}
