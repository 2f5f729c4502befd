/*
 * Spawns a planet: the base step finds its position and prefab, then one copy is instantiated
 * there with the prefab's own rotation.
 */
using Assets.Scripts.Level.SpawnObjects;
using UnityEngine;

namespace Assets.Scripts.Level.SpawnObjectFactories
{
    public class PlanetFactory : BaseSpawnObjectFactory
    {
        public override void SpawnObjectInTheGrid(GridSpawner gm, BaseSpawnObject so)
        {
            base.SpawnObjectInTheGrid(gm, so);
            UnityEngine.Object.Instantiate(_gameObject, _realWoldPos, _gameObject.transform.rotation);
        }
    }
}
