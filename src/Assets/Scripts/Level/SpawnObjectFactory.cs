/*
 * Converts a spawn object's grid cell to a world position and loads its prefab by path from
 * Resources, keeping both in protected fields for a later instantiate step.
 */
using Assets.Scripts.Level.SpawnObjects;
using UnityEngine;

namespace Assets.Scripts.Level {
    public class SpawnObjectFactory {
        protected Vector3 _realWoldPos;
        protected GameObject _gameObject;

        public SpawnObjectFactory() { }

        public void SpawnObjectInTheGrid( GridManager gm, BaseSpawnObject so ) {
            Vector2 gridPos = new Vector2( so.X, so.Y );
            _realWoldPos = gm.calcWorldCoord( gridPos );

            _gameObject = (GameObject)Resources.Load( so.Prefab );
        }
    }
}
