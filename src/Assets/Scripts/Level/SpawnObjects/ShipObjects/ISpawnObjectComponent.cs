namespace Assets.Scripts.Level.SpawnObjects.ShipObjects {
    /// <summary>
    /// A component a ship is built with, such as a BeamWeapon; SOComponentsFactory turns each into
    /// its attributes.
    /// </summary>
    public interface ISpawnObjectComponent {
    }
}
