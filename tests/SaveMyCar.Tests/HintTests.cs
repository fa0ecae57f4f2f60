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
            Settings("LOCK_UNLOCK_CAR", "76");
            Start();

            string unsaved = Play("vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "wait 200");
            string saved = Play("press 72", "wait 1000");
            Play("press 76");

            Assert.Contains("help: ~INPUT_VEH_BRAKE~ ~g~Save", unsaved);
            Assert.Contains("help: ~INPUT_VEH_HANDBRAKE~ ~w~Unlock~INPUT_VEH_BRAKE~ ~r~Remove", saved);
            Assert.Equal(VehicleLockStatus.Unlocked, Car(1).LockStatus);
        }
    }
}
