/*
 * Places a space station: the base factory resolves the position and prefab, then the prefab is
 * instantiated there keeping its own rotation, with no attribute components added.
 */
using Assets.Scripts.Level.ObjectAttributes;
using Assets.Scripts.Level.SpawnObjects;
using SimpleJSON;
using UnityEngine;
namespace Assets.Scripts.Level.SpawnObjectFactories {
    public class SpaceStationFactory : BaseSpawnObjectFactory {

        public SpaceStationFactory() { }


        public override void SpawnObjectInTheGrid( GridSpawner gm, BaseSpawnObject so ) {
            base.SpawnObjectInTheGrid( gm, so );
            UnityEngine.Object.Instantiate( _gameObject, _realWoldPos, _gameObject.transform.rotation );
        }
    }
}
