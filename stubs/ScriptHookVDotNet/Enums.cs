// Stand-in for the game's script host API: the enums the script uses, with the game's values.
namespace GTA
{
    public enum VehicleMod
    {
        Spoilers = 0, FrontBumper = 1, RearBumper = 2, SideSkirt = 3, Exhaust = 4, Frame = 5, Grille = 6,
        Hood = 7, Fender = 8, RightFender = 9, Roof = 10, Engine = 11, Brakes = 12, Transmission = 13, Horns = 14,
        Suspension = 15, Armor = 16, FrontWheels = 23, BackWheels = 24, PlateHolder = 25, VanityPlates = 26,
        TrimDesign = 27, Ornaments = 28, Dashboard = 29, DialDesign = 30, DoorSpeakers = 31, Seats = 32,
        SteeringWheels = 33, ColumnShifterLevers = 34, Plaques = 35, Speakers = 36, Trunk = 37, Hydraulics = 38,
        EngineBlock = 39, AirFilter = 40, Struts = 41, ArchCover = 42, Aerials = 43, Trim = 44, Tank = 45,
        Windows = 46, Livery = 48
    }

    public enum VehicleToggleMod { Turbo = 18, TireSmoke = 20, XenonHeadlights = 22 }

    /// <summary>
    /// Only two colours are named; any other game colour index still fits this type and prints as
    /// its number.
    /// </summary>
    public enum VehicleColor { MatteBlack = 12, MetallicFrostWhite = 112 }

    public enum VehicleLockStatus { None = 0, Unlocked = 1, Locked = 2, LockedForPlayer = 3 }

    public enum VehicleNeonLight { Left = 0, Right = 1, Front = 2, Back = 3 }

    public enum VehicleWindowTint { None = 0 }

    public enum VehicleDoor { FrontLeftDoor = 0, FrontRightDoor = 1, BackLeftDoor = 2, BackRightDoor = 3, Hood = 4, Trunk = 5 }

    public enum VehicleWindow { FrontLeftWindow = 0, FrontRightWindow = 1, BackLeftWindow = 2, BackRightWindow = 3 }

    public enum BlipColor { White = 0, Red = 1, Green = 2, Blue = 3 }

    public enum BlipSprite { BigCircleOutline = 10 }

    public enum IntersectOptions { Everything = -1 }
}

namespace GTA.Native
{
    /// <summary>Model hashes; the script only casts to and from this type.</summary>
    public enum VehicleHash : uint { }
}
