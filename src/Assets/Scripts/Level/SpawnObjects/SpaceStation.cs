/*
 * A space station spawn object with only the base position, prefab and side.
 */
using Assets.Scripts.Level.Enums;

namespace Assets.Scripts.Level.SpawnObjects {
    public class SpaceStation : BaseSpawnObject {
        public SpaceStation( int x, int y, string prefab, SideEnum side ) : base( x, y, prefab, side ) {

        }
    }
}
