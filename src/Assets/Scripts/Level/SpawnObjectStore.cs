/*
 * Routes each spawn object to the factory for its runtime type, sharing one grid and one instance
 * of each factory across all spawns.
 */
using Assets.Scripts.Level.SpawnObjectFactories;
using Assets.Scripts.Level.SpawnObjects;

namespace Assets.Scripts.Level {
    public class SpawnObjectStore {
        private ShipFactory _shipFactory;
        private PlanetFactory _planetFactory;
        private SpaceStationFactory _spaceStationFactory;
        private GridSpawner _gridManager;

        public SpawnObjectStore( GridSpawner gridManager ) {
            //init all factories here
            _planetFactory = new PlanetFactory();
            // Built once here because its constructor parses all the ship JSON tables.
            _shipFactory = new ShipFactory();
            _spaceStationFactory = new SpaceStationFactory();
            _gridManager = gridManager;
        }

        public void SpawnObject( BaseSpawnObject bso ) {
            // The exact-type test means a subclass of Ship, Planet or SpaceStation, or a plain
            // BaseSpawnObject, matches no branch and is skipped without any spawn.
            System.Type type = bso.GetType();

            if( type == typeof( Ship ) ) {
                _shipFactory.SpawnObjectInTheGrid( _gridManager, bso );
            }
            else if( type == typeof( Planet ) ) {
                _planetFactory.SpawnObjectInTheGrid( _gridManager, bso );
            }
            else if( type == typeof( SpaceStation ) ) {
                _spaceStationFactory.SpawnObjectInTheGrid( _gridManager, bso );
            }
        }
    }
}
