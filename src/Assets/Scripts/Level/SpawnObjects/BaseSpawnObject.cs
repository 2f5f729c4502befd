/*
 * Holds the data common to every placeable object: grid cell, prefab resource path and side, fixed
 * at construction.
 */
using Assets.Scripts.Level.Enums;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;
using UnityEngine;

namespace Assets.Scripts.Level.SpawnObjects {
    public class BaseSpawnObject {

        public BaseSpawnObject( int x, int y, string prefab, SideEnum side ) {
            X = x;
            Y = y;
            Prefab = prefab;
            Side = side;
        }

        public int Y { get; private set; }

        public int X { get; private set; }

        public string Prefab { get; private set; }

        public SideEnum Side { get; private set; }

        /// <summary>
        /// Stays null unless a subclass sets it, as Ship does with its component list.
        /// </summary>
        public ISpawnObjectComponent[] SpawnObjectComponents { get; protected set; }
    }
}
