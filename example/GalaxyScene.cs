/*
 * Registers the galaxy-map and star-system prefabs under generated names and builds the objects of
 * "GalaxyViewScene". Prefab stores each recipe behind a name through Resources.Register, so
 * registration only records factories; Planet is one recipe shared by many names. Galaxy creates
 * the camera, the managers, the system-view info box and the galaxy GUI panels. It then passes the
 * hidden panels and slot lists to GalaxyGUI in a single setter.
 */
using System.Linq;
using Assets.Scripts.Galaxy;
using Assets.Scripts.Galaxy.Planets;
using Assets.Scripts.Galaxy.Star;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Star names are colour_size pairs, so these two arrays fix which star prefabs exist: 5 × 3 =
    /// 15 pairs, such as "Blue_Small", with the casing kept as written.
    /// </summary>
    private static readonly string[] StarColours = { "Blue", "white", "yellow", "orange", "Red" };
    private static readonly string[] StarSizes = { "Small", "Medium", "Large" };
    /// <summary>
    /// Ten types times five sizes give 50 surface planet prefabs, such as "planet_gaia_huge";
    /// PlanetSizes also names the sized ring prefabs.
    /// </summary>
    private static readonly string[] PlanetTypes = { "radiated", "toxic", "barren", "desert", "tundra", "ocean", "swamp", "arid", "terran", "gaia" };
    private static readonly string[] PlanetSizes = { "tiny", "small", "medium", "large", "huge" };

    /// <summary>A prefab: built by its recipe the first time it is loaded, outside the scene.</summary>
    private static void Prefab(string path, System.Action<GameObject> recipe)
    {
        Resources.Register(path, () =>
        {
            // GetFileName keeps the text after the last '/', so a nested path such as
            // "TacticalPlanets/gaia" yields an object named "gaia".
            var go = new GameObject(System.IO.Path.GetFileName(path));
            recipe(go);
            return go;
        });
    }

    private static void RegisterGalaxyPrefabs()
    {
        // The 15 colour_size names, two close stars and "neutron_Close1" to "neutron_Close5" make
        // 22 names; each is registered twice below, once as a map star and once as a system-view
        // star.
        var starNames = StarColours.SelectMany(c => StarSizes.Select(s => c + "_" + s))
            .Concat(new[] { "brown_Close", "whitedwarf_Close" }).Concat(Enumerable.Range(1, 5).Select(n => "neutron_Close" + n));
        foreach (var name in starNames)
        {
            Prefab("GalaxyMap_" + name, go => { Add<Star>(go); Add<SphereCollider>(go); });
            // The system-view star gets an orbit component and a collider of radius 2, where the
            // map star keeps the default collider.
            Prefab("Star_" + name, go => { Add<SystemViewStar>(go); Add<SGT_SimpleOrbit>(go); Add<SphereCollider>(go, c => c.radius = 2f); });
        }
        Prefab("GalaxyMap_blackhole", go => Add<SphereCollider>(go));
        Prefab("StarSystemName", go => Add<TextMesh>(go));
        // Each colour yields four sized nebulae tagged "Nebulae" and one capitalised, untagged
        // one: "blue" gives "Nebula_blue_small" to "Nebula_blue_huge" and "Nebula_Blue".
        foreach (var colour in new[] { "blue", "green", "purple", "red", "teal" })
        {
            foreach (var size in new[] { "small", "medium", "large", "huge" })
                Prefab("Nebula_" + colour + "_" + size, go => go.tag = "Nebulae");
            Prefab("Nebula_" + char.ToUpper(colour[0]) + colour.Substring(1), go => { });
        }
        foreach (var size in System.Enum.GetNames(typeof(Size)))
        {
            Prefab(size + "_Cluster", go => { });
            Prefab(size + "_Spiral", go => { });
        }
        Prefab("ProFlareSetup", go => { });
        foreach (var type in PlanetTypes)
            foreach (var size in PlanetSizes)
                Prefab("planet_" + type + "_" + size, Planet);
        // Each n gives a gas giant, its ring and five sized rings, seven prefabs per n and 35 in
        // all, e.g. "ring_3_huge".
        for (int n = 1; n <= 5; n++)
        {
            Prefab("planet_GasGiant" + n, Planet);
            Prefab("ring_" + n + "_gasgiant", go => Add<FreezeRotation>(go));
            foreach (var size in PlanetSizes) Prefab("ring_" + n + "_" + size, go => Add<FreezeRotation>(go));
        }
        for (int orbit = 1; orbit <= 8; orbit++) Prefab("asteroid_orbit" + orbit, go => Add<SGT_AsteroidRing>(go));
    }

    /// <summary>
    /// Shared recipe for the 50 surface planets and the five gas giants; the "Planet" tag lets tag
    /// lookups find all of them.
    /// </summary>
    private static void Planet(GameObject go)
    {
        go.tag = "Planet";
        Add<SphereCollider>(go);
        Add<SGT_Planet>(go);
        Add<SGT_SimpleOrbit>(go);
        Add<SystemViewPlanet>(go);
    }

    // ---- "GalaxyViewScene" ----

    private static void Galaxy()
    {
        var cam = Camera();
        cam.transform.position = new Vector3(0, 40, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        Add<StrategicCamera>(cam, s => { s.panSpeed = 0.05f; s.panDamping = 0.9f; s.zoomDamping = 0.9f; s.bevel = 5; });
        Add<LabelControl>(cam, l => l.HideValue = 60);
        Add<AudioSource>(Obj("AudioSource"));
        Add<GUIManager>(Obj("GUIManager"));
        Obj("GalaxyViewContainer");

        Label("SystemName", null, "");
        var system = Obj("SystemViewContainer");
        var infoBox = Obj("InfoBox", system);
        // Disabled so no fade runs until TweenAlpha.Begin enables the tween again.
        Add<TweenAlpha>(infoBox, t => t.enabled = false);
        foreach (var name in new[] { "PlanetName", "TypeSizeLabel", "ResourceLabel", "PopulationLabel", "SpecialLabel" }) Label(name, infoBox, "");
        Add<InfoBoxControler>(Obj("InfoBoxControler", system));
        Add<SystemViewGUI>(Obj("SystemViewGUI", system));

        Add<GalaxyGenerator>(Obj("GalaxyCreator"), g => g.LabelOffsetY = 0.6f);
        Add<GalaxyManager>(Obj("Galaxy"));

        var gui = Obj("GalaxyGUI");
        var drop = Inactive(Obj("DropDownMenu", gui));
        Add<UIPanel>(drop, p => p.alpha = 0f);
        Add<UISlider>(Obj("SliderMusic", drop));
        Add<UISlider>(Obj("SoundEffectSlider", drop));
        var confirm = Inactive(Label("ConfirmationBox", gui, "Quit the game?"));
        var load = Inactive(Obj("LoadMenu", gui));
        GameObject autoSave;
        // Load slots here get no delete buttons, unlike those on the main menu's load screen.
        var loadSpots = LoadSlots(load, false, out autoSave);
        var save = Inactive(Obj("SavePanel", gui));
        // ToList creates the five slots once, now; a deferred Select would build fresh objects
        // each time the sequence was enumerated.
        var saveSpots = Enumerable.Range(1, 5).Select(i =>
        {
            var slot = Obj("SaveBut" + i, save);
            Label("Label", Obj("Input", slot), "Input name");
            foreach (var name in new[] { "ShapeLabel", "SpeciesLabel", "SizeLabel" }) Label(name, slot, "");
            return slot;
        }).ToList();
        Add<GalaxyGUI>(gui, g =>
        {
            g.DropDownMenu = drop;
            g.ConfirmationBox = confirm;
            g.LoadMenu = load;
            g.AutoSaveGO = autoSave;
            g.SavePanel = save;
            g.FadeSpeed = 2f;
            g.LoadSpots = loadSpots;
            g.SaveSpots = saveSpots;
        });
        Add<ReturnToMainMenu>(gui);
    }
}
