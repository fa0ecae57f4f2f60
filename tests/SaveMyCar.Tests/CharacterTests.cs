/*
 * Checks where a save lands by the player's model: each story model has its own ini section and
 * blip colour, any other model shares one section, and each section fills its slots apart from the
 * others.
 */
using GTA;
using Xunit;

namespace SaveMyCar.Tests
{
    public class CharacterTests : Game
    {
        /// <summary>
        /// Each row gives a player model, the section its save must land in and the saved car's
        /// blip colour.
        /// </summary>
        [Theory]
        [InlineData("PLAYER_ZERO", "MICHAELES_SAVED_CAR", BlipColor.Blue)]
        [InlineData("PLAYER_ONE", "FRANKLINS_SAVED_CAR", BlipColor.Green)]
        [InlineData("PLAYER_TWO", "TREVORS_SAVED_CAR", BlipColor.Red)]
        public void EachStoryCharacterHasItsOwnSectionAndBlipColour(string character, string section, BlipColor colour)
        {
            Play("character " + character, "vehicle ADDER SMC123 0 6 0");
            Save(1);

            Assert.Equal("SMC123", Slot(1).GetValue(section, "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Equal(colour, Car(1).CurrentBlip.Color);
        }

        [Fact]
        public void AnyOtherModelSharesTheCommonSection()
        {
            Play("character MP_M_FREEMODE_01", "vehicle ADDER SMC123 0 6 0");
            Save(1);

            Assert.Equal("SMC123", Slot(1).GetValue("COMMON_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
        }

        [Fact]
        public void AnotherCharacterFindsItsOwnSlotOneFree()
        {
            Play("vehicle ADDER SMC123 0 6 0", "vehicle BANSHEE B1 6 0 0");
            Save(1);

            // The player starts as PLAYER_ZERO, whose section now holds slot 1; after the change
            // to PLAYER_TWO the second car still takes slot 1, in that character's own section.
            Play("switch on", "character PLAYER_TWO", "switch off");
            Save(2);

            Assert.Equal("SMC123", Slot(1).GetValue("MICHAELES_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
            Assert.Equal("B1", Slot(1).GetValue("TREVORS_SAVED_CAR", "VEHICLE_NUMBER_PLATE_TEXT"));
        }
    }
}
