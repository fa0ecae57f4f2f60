using Xunit;

namespace SaveMyCar.Tests
{
    public class SaveTests : Game
    {
        [Fact]
        public void SavingACarLocksItAndWritesItsModelAndPlateUnderTheCharactersSection()
        {
            string shown = Play("character PLAYER_ONE", "vehicle ADDER SMC123 0 6 0", "look 1", "phone on", "press 131", "wait 1000");

            Assert.Equal(GTA.VehicleLockStatus.Locked, Car(1).LockStatus);
            Assert.Equal(3078201489u, Slot(1).GetValue<uint>("FRANKLINS_SAVED_CAR", "VEHICLE_MODEL", 0));
            Assert.Equal("SMC123", Slot(1).GetValue("FRANKLINS_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Contains("Successfully saved", shown);
        }
    }
}
