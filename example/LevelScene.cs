/*
 * Registers the tactical-level prefabs and builds the objects of "LevelScene". The projectile
 * recipes load "Explosion" while they run, which happens only when a projectile is first loaded,
 * after every name has been registered. Ship assembles each ship model from a hull, thrusters, a
 * beam launcher and, through Facing, four shield and four armour facings, plus launchers for
 * cruisers. Level puts the camera, the music, the grid with its spawners, the turn controller, the
 * tactical GUI and the starfield into the scene.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The order forward, back, left, right is also the order of the facing arrays given to Shield
    /// and Armor.
    /// </summary>
    private static readonly Vector3[] Sides = { Vector3.forward, Vector3.back, Vector3.left, Vector3.right };

    private static void RegisterLevelPrefabs()
    {
        Prefab("Square", go =>
        {
            go.tag = "Square";
            // Layer 10 is the grid layer that Level excludes from every collision.
            go.layer = 10;
            // Flat bounds of 1 × 0 × 1 make a one-unit square with no height.
            Add<MeshFilter>(go, f => f.sharedMesh = new Mesh { name = "flat", bounds = new Bounds(Vector3.zero, new Vector3(1, 0, 1)) });
            Add<MeshRenderer>(go);
            Add<GridTile>(go);
        });
        Prefab("Explosion", go =>
        {
            Add<DestoyThisTimed>(go, d => d.destoyTime = 1f);
            Add<ParticleRandomRotation>(go, r => r.rotationMaxY = 180f);
        });
        Prefab("BeamProjectile", go =>
        {
            go.tag = "Beam";
            Add<SphereCollider>(go, c => c.radius = 0.15f);
            // Loading "Explosion" here builds it on its first use, and the beam keeps a reference
            // to that prefab.
            Add<Beam>(go, b => { b.xd = 2; b.dy = 6; b.cost = 10; b.size = 2; b.explosion = (GameObject)Resources.Load("Explosion"); });
            Add<ProjectileLifeTime>(go);
            Add<ProjectileMove>(go, m => m.speed = 5f);
        });
        Prefab("Missile", go =>
        {
            go.tag = "Missile";
            go.layer = 8;
            Add<MeshRenderer>(go);
            Add<SphereCollider>(go, c => c.radius = 0.1f);
            Add<Missile>(go, m => { m.damage = 6; m.cost = 10; m.size = 2; m.explosion = (GameObject)Resources.Load("Explosion"); });
            Add<ProjectileMove>(go);
        });
        Prefab("Torpedo", go =>
        {
            go.tag = "Torpedo";
            go.layer = 8;
            Add<MeshRenderer>(go);
            Add<LineRenderer>(go);
            Add<SphereCollider>(go, c => c.radius = 0.15f);
            Add<Torpedo>(go, t => { t.damage = 12; t.cost = 20; t.size = 4; t.explosion = (GameObject)Resources.Load("Explosion"); });
            Add<ProjectileLifeTime>(go);
            Add<ProjectileMove>(go);
            Add<ProjectileRotation>(go, r => r.rotationMaxZ = 10f);
        });
        // Only HC_Model and KC_Model get the missile and torpedo launchers.
        Prefab("HF_Model", go => Ship(go, Factions.Human, false));
        Prefab("HSC_Model", go => Ship(go, Factions.Human, false));
        Prefab("HC_Model", go => Ship(go, Factions.Human, true));
        Prefab("KF_Model", go => Ship(go, Factions.Katraxi, false));
        Prefab("KC_Model", go => Ship(go, Factions.Katraxi, true));
        // HS_Model has no Faction: it has just a 2 × 1 × 2 box collider and Attributes marked as
        // an orbital installation.
        Prefab("HS_Model", go =>
        {
            Add<BoxCollider>(go, c => c.size = new Vector3(2, 1, 2));
            Add<Attributes>(go, a => a.isOrbitalInstallation = true);
        });
        // The scales pair with the types by index: gaia 2, ocean 3.5, radiated 5, swamp 6.5 and
        // toxic 8.
        var scales = new[] { 2f, 3.5f, 5f, 6.5f, 8f };
        var types = new[] { "gaia", "ocean", "radiated", "swamp", "toxic" };
        for (int i = 0; i < types.Length; i++)
        {
            // Copied into a local so each recipe captures its own value; a lambda reading
            // scales[i] would see the shared loop variable, already at 5 after the loop, and fail.
            var scale = scales[i];
            // Every medium tactical planet uses scale 3.5, whatever its type.
            Prefab("tactical_planet_" + types[i] + "_medium", go => TacticalPlanet(go, 3.5f));
            Prefab("TacticalPlanets/" + types[i], go => TacticalPlanet(go, scale));
        }
        Resources.Register("lor_cursor", () => new Texture2D());
        Resources.Register("lor_cursor_target", () => new Texture2D());
    }

    private static void TacticalPlanet(GameObject go, float scale)
    {
        go.transform.localScale = Vector3.one * scale;
        Add<TacticalPlanet>(go);
        // The label takes the object's name at build time, which Prefab has set to the last path
        // segment, e.g. "gaia".
        Add<Billboard>(Label("Name", go, go.name));
    }

    /// <summary>
    /// A ship model: its side, a hull collider, thrusters, a beam launcher, shield and armour
    /// facings on its four sides; cruisers also carry a missile and a torpedo launcher.
    /// </summary>
    private static void Ship(GameObject go, Factions side, bool launchers)
    {
        Add<Faction>(go, f => f.CurentFaction = side);
        Add<BoxCollider>(go, c => c.size = new Vector3(0.6f, 0.3f, 0.6f));
        Add<Attributes>(go);
        Add<AudioSource>(go);
        for (int i = 0; i < 2; i++) Add<SGT_Thruster>(Obj("Thruster" + i, go), t => t.ThrusterThrottle = 0.5f);
        var beam = Obj("BeamLauncher", go);
        Add<AudioSource>(beam);
        Add<BeamLauncher>(beam, b => { b.beamPrefab = (GameObject)Resources.Load("BeamProjectile"); b.originShip = go; });
        var shield = Obj("Shield", go);
        // Facings sit 0.5 from the centre in each direction; ToArray creates them once, so the
        // objects given components in the loop are the same ones stored in Shield.
        var shieldFacings = Sides.Select(side2 => Facing(shield, "ShieldFacing", "Shield", side2 * 0.5f, 0.3f)).ToArray();
        foreach (var f in shieldFacings)
        {
            Add<ShieldFacing>(f);
            // Each force field points back at its own facing object.
            Add<Forcefield_Mobile>(f, m => { m.shield = f; m.CollisionEnter = true; });
        }
        Add<Shield>(shield, s => { s.shieldClass = 2; s.shipSize = 1.5f; s.shieldFacings = shieldFacings; s.ship = go; });
        var armor = Obj("Armor", go);
        // Armour facings sit at 0.25, inside the shield facings, and are thinner, at 0.2.
        var armorFacings = Sides.Select(side2 => Facing(armor, "ArmorFacing", "Armor", side2 * 0.25f, 0.2f)).ToArray();
        foreach (var f in armorFacings) Add<ArmorFacing>(f);
        Add<Armor>(armor, a => { a.structuralHits = 15; a.duranium = true; a.armorFacings = armorFacings; a.ship = go; });
        if (!launchers) return;
        var missiles = Obj("MissileLauncher", go);
        // Both launchers sit 0.8 units ahead of the ship's centre.
        missiles.transform.localPosition = Vector3.forward * 0.8f;
        Add<AudioSource>(missiles);
        Add<MissileLauncher>(missiles, m => { m.missilePrefab = (GameObject)Resources.Load("Missile"); m.volleySize = 6; m.modelsPerVolley = 2; m.timeBetweenMissiles = 0.1f; });
        var torpedoes = Obj("TorpedoLauncher", go);
        torpedoes.transform.localPosition = Vector3.forward * 0.8f;
        Add<AudioSource>(torpedoes);
        Add<TorpedoLauncher>(torpedoes, t => { t.torpedoPrefab = (GameObject)Resources.Load("Torpedo"); t.originShip = go; t.volleySize = 4; t.modelsPerVolley = 2; t.timeBetweenTorpedos = 0.1f; });
    }

    private static GameObject Facing(GameObject parent, string name, string tag, Vector3 offset, float thickness)
    {
        var go = Obj(name, parent);
        go.tag = tag;
        go.transform.localPosition = offset;
        Add<MeshFilter>(go);
        Add<MeshRenderer>(go);
        // Offsets with x = 0 (forward and back) get a box that is wide along x and thin along z,
        // and left and right get the reverse. Forward × 0.5 = (0, 0, 0.5) gives (0.9, 0.3,
        // thickness).
        var across = offset.x == 0 ? new Vector3(0.9f, 0.3f, thickness) : new Vector3(thickness, 0.3f, 0.9f);
        Add<BoxCollider>(go, c => c.size = across);
        return go;
    }

    // ---- "LevelScene" ----

    private static void Level()
    {
        // The project's physics settings: the grid's layer (10) only takes rays, it collides with nothing.
        for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(10, layer);
        var cam = Camera();
        cam.transform.position = new Vector3(18, 95, -50);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        Add<CameraMovement>(cam, c => { c.panSpeed = 0.05f; c.panDamping = 0.9f; c.zoomDamping = 0.9f; });
        Add<Screenshot>(cam);
        var music = Obj("Music");
        Add<AudioSource>(music);
        // Two battle clips, lasting 150 and 170 seconds.
        Add<MusicManagerScript>(music, m => m.Songs = new[] { Clip("battle_0", 150), Clip("battle_1", 170) });

        var grid = Obj("Grid");
        // The returned GridSpawner is kept so that ObjectSpawner below gets this same instance.
        var spawner = Add<GridSpawner>(grid, g =>
        {
            g.Width = 36;
            g.Height = 72;
            g.ValidGridMaterial = new Material { name = "valid" };
            g.RegularMaterial = new Material { name = "regular" };
        });
        // GridValidator and PlanetSpawner share the Grid object with GridSpawner; PlanetSpawner is
        // set to three planets.
        Add<GridValidator>(grid);
        Add<PlanetSpawner>(grid, p => p.AmmountOfPlanets = 3);
        Add<ObjectSpawner>(Obj("ObjectSpawner"), o => o.gridManager = spawner);
        Add<GlobalControler>(Obj("GlobalControler"));

        var gui = Obj("TacticalGUI");
        Label("FriendlyShipLabel", Obj("LeftFrame", gui), "");
        Label("HostileShipLabel", Obj("RightFrame", gui), "");
        Add<TacticalGUI>(gui);
        var starfield = Obj("Starfield");
        Add<ParticleSystem>(starfield);
        Add<RotateStarfield>(starfield);
    }
}
