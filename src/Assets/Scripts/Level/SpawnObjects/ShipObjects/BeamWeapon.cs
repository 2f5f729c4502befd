/*
 * A ship component naming one beam weapon type, carried in a ship's component list.
 */
using Assets.Scripts.Level.Enums.SystemEnums;

namespace Assets.Scripts.Level.SpawnObjects.ShipObjects {
    public class BeamWeapon : ISpawnObjectComponent {

        public BeamWeapon( BeamWeaponsEnum beamType ) { BeamType = beamType; }

        public BeamWeaponsEnum BeamType { get; private set; }
    }
}
