/*
 * Shared first step for spawning. It converts a spawn object's grid X and Y into a world position
 * through the grid spawner and loads the object's prefab by path from Resources, leaving both in
 * fields for subclasses.
 */
using Assets.Scripts.Level.SpawnObjects;
using UnityEngine;

namespace Assets.Scripts.Level.SpawnObjectFactories
{
    /// <summary>
    /// Base ships space object factory
    /// </summary>
    public abstract class BaseSpawnObjectFactory
    {

        protected Vector3 _realWoldPos;
        protected GameObject _gameObject;

        public virtual void SpawnObjectInTheGrid(GridSpawner gm, BaseSpawnObject so)
        {
            var posXy = new Vector2(so.X, so.Y);
            _realWoldPos = gm.CalcWorldCoord(posXy);
            _gameObject = (GameObject)Resources.Load(so.Prefab);
        }
    }
}
