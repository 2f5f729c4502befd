/// <summary>
/// Enumerations for game and menu states and the new-game galaxy options (age, anomalies,
/// difficulty, faction, richness, shape, size, star kinds, tech level), with ship-part classes in a
/// nested namespace.
/// </summary>
public enum GameStates
{
	MainMenu, 
	Tactical, 
	GalaxyView, 
	SystemView
};

public enum GUIStates
{
    MainMenu,
    NewGame,
    Options
}

public enum Age
{
    Young,
    Average,
    Old
}

public enum Anomalies
{
    Few,
    Average,
    Many
}

public enum Difficulty
{
    Beginner,
    Easy,
    Average,
    Hard,
    Impossible,
    Mode_1996
}

public enum Factions
{
    Human,
    Katraxi
}

public enum Richness
{
    Poor,
    Average,
    Rich
}

public enum ShipDirection
{
    /// <summary>
    /// The eight compass directions are listed clockwise starting at North, so index 2 is East and
    /// index 6 is West.
    /// </summary>
    North,
    NorthEast,
    East,
    SouthEast,
    South,
    SouthWest,
    West,
    NorthWest
}

public enum Shape
{
    Cluster,
    Spiral,
    Barred_Spiral,
    Circle
}

public enum Size
{
    Tiny,
    Small,
    Medium,
    Large,
    Huge,
    Gigantic,
    Legendary
}

public enum StarSizes
{
    Small,
    Medium,
    Large
}

public enum StarTypes
{
    B,
    F,
    G,
    K,
    M,
    Y,
    WhiteDwarf,
    NeutronStar,
    BlackHole
}

public enum TechLevel
{
    Dawn,
    Developed,
    Advanced,
    Lived_in_Galaxy
}

namespace Assets.Scripts.Level.Enums.SystemEnums
{
    public enum ShieldEnum
    {
        /// <summary>
        /// Each value matches its class number, so (int)Class4 is 4.
        /// </summary>
        Class1 = 1,
        Class2 = 2 ,
        Class3 = 3,
        Class4 = 4,
        Class5 = 5,
        Class6 = 6,
        Class7 = 7,
        Class8 = 8,
        Class9 = 9,
        Class10 = 10
    }

    /// <summary>
    /// Numbered from 1 in declaration order, so no member is 0 and a default-initialized field
    /// holds no named value.
    /// </summary>
    public enum DriveEnum
    {
        Nuclear = 1,
        Fusion =2,
        Ion = 3,
        AntiMatter = 4,
        Hyper = 5,
        Phasic = 6
    }

    /// <summary>
    /// Unlike its neighbours this enum has no explicit values, so it starts at 0 with Meson.
    /// </summary>
    public enum BeamWeaponsEnum
    {
        Meson,
        Disruptor,
        Fusion,
        Gauss,
        Graviton,
        Ion,
        Laser,
        MassDriver,
        Tetryon,
        Neutron,
        Particle,
        Phasor,
        Plasma,
        StellarConvertor
    }

    /// <summary>
    /// Also numbered from 1, so default(ComputerEnum) matches no member.
    /// </summary>
    public enum ComputerEnum
    {
        Electronic = 1,
        Optical = 2,
        Positronic = 3,
        Isotronic = 4,
        Quantum = 5
    }

    /// <summary>
    /// Also numbered from 1, so default(FuelCellTypeEnum) matches no member.
    /// </summary>
    public enum FuelCellTypeEnum
    {
        Standard = 1,
        Deuterium = 2,
        Iridium = 3,
        Ulidium = 4,
        Thorium = 5
    }
}
