/*
 * Checks how saved cars come back after removal, after the game starts again and after a player
 * switch, with the mods, damage and heading they were saved with, and without adopting or doubling
 * another car of the same model.
 */
using System.Linq;
using GTA;
using Xunit;
using World = StandIn.World;

namespace SaveMyCar.Tests
{
    public class RespawnTests : Game
    {
        [Fact]
        public void ARemovedSavedCarComesBackWithItsModsTyreAndWindow()
        {
            Play("vehicle ADDER SMC123 0 6 0 90", "call 1 SetMod Aerials 2 false", "call 1 SetMod Seats 1 false",
                "call 1 SetMod Struts 4 false", "call 1 BurstTire 2", "call 1 SmashWindow FrontLeftWindow");
            Save(1);

            // Removing the car and waiting 16000 ms gives the script time to find it gone and
            // spawn it from the slot.
            string shown = Play("remove 1", "wait 16000");

            Vehicle car = World.Vehicles.Single();
            Assert.Contains("Successfully loaded", shown);
            Assert.Equal(2, car.GetMod(VehicleMod.Aerials));
            Assert.Equal(1, car.GetMod(VehicleMod.Seats));
            Assert.Equal(4, car.GetMod(VehicleMod.Struts));
            // Tank was never set, so it must stay at -1 rather than take a value from the slot.
            Assert.Equal(-1, car.GetMod(VehicleMod.Tank));
            Assert.Equal(new[] { 2 }, car.burstTires.ToArray());
            Assert.Equal(new[] { 0 }, car.smashedWindows.ToArray());
            Assert.Equal(90, car.Rotation.Z);
            Assert.True(car.IsPersistent);
            Assert.True(car.IsDriveable);
        }

        [Fact]
        public void TheGameStartedAgainSpawnsTheSavedCarAtItsPlace()
        {
            Play("vehicle ADDER SMC123 4 6 0");
            Save(1);

            // Start resets the world, so no vehicles are left; only the slot file in the test
            // folder can bring the car back.
            Start();
            string shown = Play("wait 1000");

            Vehicle car = World.Vehicles.Single();
            Assert.Contains("spawned", shown);
            Assert.Equal("SMC123", car.plate);
            Assert.Equal(4, car.Position.X);
            Assert.Equal(VehicleLockStatus.Locked, car.LockStatus);
            Assert.Equal("Saved Car #1", car.CurrentBlip.Name);

            // At y 40 the player is about 34 units from the car at x 4, y 6, yet the car must stay
            // persistent.
            Play("look 1", "phone on", "wait 200", "phone off", "at 0 40 0", "wait 1000");
            Assert.True(car.IsPersistent);
        }

        [Fact]
        public void AnotherCarOfTheSavedModelDoesNotStandInForIt()
        {
            Play("vehicle ADDER SMC123 0 6 0", "vehicle ADDER OTHER 50 50 0");
            Save(1);

            Play("remove 1", "wait 16000");

            // OTHER was added first and stays first; SMC123 after it shows the saved car was
            // spawned new, not OTHER taken over.
            Assert.Equal(new[] { "OTHER", "SMC123" }, World.Vehicles.Select(v => v.plate).ToArray());
        }

        [Fact]
        public void ASavedCarAfterAnotherOfItsModelIsFoundAgainNotSpawnedTwice()
        {
            Play("vehicle ADDER OTHER 50 50 0", "vehicle ADDER SMC123 0 6 0");
            Save(2);

            Play("switch on", "wait 2000", "switch off", "wait 16000");

            Assert.Equal(2, World.Vehicles.Count);
            // The car is vehicle 2 but took the first free slot, so its blip carries slot number
            // 1.
            Assert.Equal("Saved Car #1", Car(2).CurrentBlip.Name);
        }

        [Fact]
        public void DuringAPlayerSwitchSavedCarsLoseTheirBlipsAndAreLetGoThenFoundAgain()
        {
            Play("vehicle ADDER SMC123 0 6 0");
            Save(1);
            Play("remove 1", "wait 16000");
            Vehicle car = World.Vehicles.Single();

            string during = Play("switch on", "wait 2000");
            Assert.Contains("blip removed", during);
            Assert.False(car.IsPersistent);

            Play("switch off", "wait 16000");
            Assert.Same(car, World.Vehicles.Single());
            Assert.Equal("Saved Car #1", car.CurrentBlip.Name);
        }
    }
}
