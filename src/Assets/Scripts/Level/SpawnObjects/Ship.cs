/*
 * Describes a ship to spawn: beyond the base grid, prefab and side data it fixes class, armor,
 * drive, computer, fuel cell and shield choices, experience points, starting facing and component
 * list. ShipFactory reads these to look up stats in its JSON tables and to attach component
 * attributes, and the store dispatches on this exact type.
 */
using Assets.Scripts.Level.Enums;
using Assets.Scripts.Level.Enums.SystemEnums;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;

namespace Assets.Scripts.Level.SpawnObjects {
    public class Ship : BaseSpawnObject {

        public Ship( int x, int y, string prefab, SideEnum side, ShipClassEnum shipClass,
            ArmorClassEnum armorClass, DriveEnum drive, ComputerEnum computer, FuelCellTypeEnum fuelCellType,
            ShieldEnum shield, int experience, ShipDirection initialDirection,
            params ISpawnObjectComponent[] shipComponents ) : base( x, y, prefab, side ) {
            ShipClass = shipClass;
            ArmorClass = armorClass;
            Computer = computer;
            Shield = shield;
            FuelCellType = fuelCellType;
            Drive = drive;
            Experience = experience;
            SpawnObjectComponents = shipComponents;
            InitialDirection = initialDirection;
        }

        public ShipClassEnum ShipClass { get; private set; }

        public ArmorClassEnum ArmorClass { get; private set; }

        public ComputerEnum Computer { get; private set; }

        public FuelCellTypeEnum FuelCellType { get; private set; }

        public DriveEnum Drive { get; private set; }

        public ShieldEnum Shield { get; private set; }

        /// <summary>
        /// Raw points; the ship factory maps them to an experience level by thresholds.
        /// </summary>
        public int Experience { get; private set; }

        public ShipDirection InitialDirection { get; private set; }
    }
}
