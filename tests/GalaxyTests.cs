/*
 * Drives the galaxy scene end to end through the Game harness and checks generation, system
 * contents, the system view, saving and the camera. Each test begins with NewGalaxy, which
 * restarts the host from a clean state, puts the new-game options on a TransitionGO object, loads
 * GalaxyViewScene and runs two frames. The helpers then read the generated stars from the scene
 * and the per-system data from GalaxyManager._starSystems. Scripted input lines sent through
 * Game.Run open and leave systems. Map turns a whole galaxy into one string, so two generated
 * galaxies can be compared for equality.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Galaxy;
using Assets.Scripts.Galaxy.Planets;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class GalaxyTests
{
    /// <summary>Starts the galaxy scene as the menu's NewGameStart hands it over.</summary>
    private static void NewGalaxy(string seed, Size size = Size.Medium, Shape shape = Shape.Cluster, Age age = Age.Average, Anomalies anomalies = Anomalies.Few)
    {
        // Game.Start clears static fields, sets the random seed to 1 and makes a fresh data
        // directory. A second NewGalaxy in the same test therefore starts from the same state as
        // the first, so only the seed string and the options differ between runs.
        Game.Start();
        var options = new GameOptionsWrapped(Difficulty.Easy, 6, size, shape, Richness.Average, age, anomalies, TechLevel.Dawn, true, false, seed);
        // The options go on a GameObject named TransitionGO, the object MainMenuTests finds after
        // NewGameStart. It is created before the scene load below.
        new GameObject("TransitionGO").AddComponent<WrapperHolder>().SaveWrapper = new GlobalSaveWrapper { NewGameOptions = options };
        // Two frames run after the load before the helpers read the scene. Any error logged during
        // that time fails the next assert.
        Game.Run("load GalaxyViewScene", "frames 2");
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Collects every Star component under GalaxyViewContainer/Stars, including nested ones, in
    /// hierarchy order. Tests that pick a system by list index use this same order.
    /// </summary>
    private static List<Star> Stars() { return Game.Find("GalaxyViewContainer/Stars").GetComponentsInChildren<Star>().ToList(); }

    private static string Dump(JSONNode node)
    {
        // Flattens a JSON tree into text: a node with keys becomes {key:child,...} in key order,
        // and a leaf gives its Value. For example {"A":{"B":"1"}} gives {A:{B:1}}.
        return node.Keys.Any() ? "{" + string.Join(",", node.Keys.Select(k => k + ":" + Dump(node[k]))) + "}" : node.Value;
    }

    private static string Map()
    {
        // Each star adds name@position:type, joined by semicolons, and the dump of all system data
        // follows. Equal strings therefore mean equal names, placements, star types and system
        // contents.
        return string.Join(";", Stars().Select(s => s.GetStarName() + "@" + s.transform.position + ":" + s.GetStarType())) + Dump(GalaxyManager._starSystems);
    }

    private static void OpenSystem(int star)
    {
        // Sends OnMouseDown straight to the star object at that index. A left-button press and
        // release follow, with a frame after each, and the system view is active afterwards.
        Game.Run("send GalaxyViewContainer/Stars/#" + star + " OnMouseDown", "mouse 0 down", "frames 1", "mouse 0 up", "frames 1");
    }

    private static void LeaveSystem()
    {
        // A right-button press and release followed by two frames returns to the galaxy view. The
        // angle test asserts GalaxyViewContainer is active after this.
        Game.Run("mouse 1 down", "frames 1", "mouse 1 up", "frames 2");
    }

    /// <summary>
    /// Parses a JSON TextAsset from Resources, so expected values come from the rule tables rather
    /// than from numbers in the test.
    /// </summary>
    private static JSONNode Table(string name) { return JSON.Parse(Resources.Load<TextAsset>(name).text); }

    [Fact]
    public void TheSameSeedGivesTheSameGalaxyAndAnotherSeedAnother()
    {
        // Because the random seed is reset on every start, a changed map can only come from the
        // galaxy seed string.
        NewGalaxy("SEED001");
        var first = Map();
        NewGalaxy("SEED001");
        Assert.Equal(first, Map());
        NewGalaxy("SEED002");
        Assert.NotEqual(first, Map());
    }

    [Theory]
    [InlineData(Shape.Cluster)]
    [InlineData(Shape.Spiral)]
    [InlineData(Shape.Barred_Spiral)]
    [InlineData(Shape.Circle)]
    public void EachShapePlacesItsStarsApart(Shape shape)
    {
        // Large size with Average anomalies. The expected numbers come from the Large entry of
        // galaxy_ruleset and from the block named after the shape, for example "Spiral Settings".
        NewGalaxy("SHAPES11", Size.Large, shape, anomalies: Anomalies.Average);
        var settings = Table("galaxy_ruleset")["Galaxy"]["Large"][shape + " Settings"];
        // Stars and every child of Specials are gathered together, because both kinds must keep
        // the minimum distance.
        var placed = Stars().Select(s => s.transform.position).Concat(Game.Find("GalaxyViewContainer/Specials").transform.Cast<Transform>().Select(t => t.position)).ToList();
        var stars = Table("galaxy_ruleset")["Galaxy"]["Large"]["Stars"].AsInt;
        // The division happens before the multiplication, so the remainder of stars/100 is
        // dropped. With 250 stars and Core Density 30, core is 250/100*30 = 2*30 = 60.
        var core = stars / 100 * settings["Core Density"].AsInt;
        var arms = settings["Spiral Arms"].AsInt;
        // Spiral shapes share the non-core stars evenly among the arms and drop the remainder.
        // With 200 stars, core 60 and 3 arms, the count is 60 + 140/3*3 = 60 + 138 = 198. Other
        // shapes place exactly the Stars count.
        Assert.Equal(shape == Shape.Spiral || shape == Shape.Barred_Spiral ? core + (stars - core) / arms * arms : stars, placed.Count);
        var min = settings["Minimum Star Distance"].AsFloat;
        // Every unordered pair is checked once, which is quadratic in the number of placed
        // objects.
        for (int i = 0; i < placed.Count; i++)
            for (int j = i + 1; j < placed.Count; j++)
                Assert.True(Vector3.Distance(placed[i], placed[j]) >= min);
        if (shape == Shape.Circle)
            Assert.All(placed, p => Assert.Equal(settings["size"].AsFloat, p.magnitude, 2));
        // Only shapes ordered at or before Spiral in the Shape enum expect an object named
        // Large_<shape>(Clone).
        if (shape <= Shape.Spiral) Assert.NotNull(GameObject.Find("Large_" + shape + "(Clone)"));
        // Nebulae are children of the Stars container, told apart by their tag. All of them lie in
        // the y = 0 plane.
        var nebulae = Game.Find("GalaxyViewContainer/Stars").transform.Cast<Transform>().Where(t => t.tag == "Nebulae").ToList();
        Assert.NotEmpty(nebulae);
        Assert.All(nebulae, t => Assert.Equal(0, t.position.y));
        var neutron = Stars().First(s => s.GetStarType().StartsWith("NeutronStar")).transform.position;
        // At least one nebula lies within 3 units of the first neutron star, measured in the x-z
        // plane only.
        Assert.Contains(nebulae, t => new Vector2(t.position.x - neutron.x, t.position.z - neutron.z).magnitude <= 3);
    }

    private static int Count(IEnumerable<Star> stars, params string[] types)
    {
        // A star counts if its type starts with any given prefix, so "B" matches every type name
        // beginning with B.
        return stars.Count(s => types.Any(t => s.GetStarType().StartsWith(t)));
    }

    [Fact]
    public void AgeAndAnomaliesMoveTheStarTypes()
    {
        // Seed and size stay fixed and only age changes, so a shift in type counts comes from the
        // age setting.
        NewGalaxy("AGES001", Size.Legendary, age: Age.Young);
        var young = Stars();
        NewGalaxy("AGES001", Size.Legendary, age: Age.Old);
        var old = Stars();
        Assert.True(Count(young, "B", "F") > Count(old, "B", "F"));
        Assert.True(Count(young, "WhiteDwarf", "NeutronStar", "Y") < Count(old, "WhiteDwarf", "NeutronStar", "Y"));
        // Many anomalies must give fewer B stars than Few, and Average must give more white
        // dwarfs, neutron stars and Y types than Few. The two Stars() calls below read the Few
        // galaxy.
        NewGalaxy("AGES001", Size.Legendary, anomalies: Anomalies.Many);
        var many = Count(Stars(), "B");
        NewGalaxy("AGES001", Size.Legendary, anomalies: Anomalies.Average);
        var average = Count(Stars(), "Y", "WhiteDwarf", "NeutronStar");
        NewGalaxy("AGES001", Size.Legendary, anomalies: Anomalies.Few);
        Assert.True(many < Count(Stars(), "B"));
        Assert.True(Count(Stars(), "Y", "WhiteDwarf", "NeutronStar") < average);
    }

    [Fact]
    public void SystemsHoldWhatTheirTablesAllow()
    {
        // An old Legendary galaxy gives enough systems for the final asserts, which need at least
        // one planet, one gas giant and one belt.
        NewGalaxy("SYSTEMS", Size.Legendary, age: Age.Old);
        var starGen = Table("StarGen");
        var population = Table("Population")["Population"];
        var gravity = Table("Gravity")["Gravity"];
        var sizes = new[] { "Tiny", "Small", "Medium", "Large", "Huge" };
        int planets = 0, giants = 0, belts = 0, companions = 0;
        foreach (var star in Stars())
        {
            var system = GalaxyManager._starSystems[star.GetStarName()];
            // The highest allowed orbit is the largest of the star class's SatelliteRoll1 to
            // SatelliteRoll10 values. Orbit keys are 1-based strings.
            var maxOrbits = Enumerable.Range(1, 10).Max(i => starGen["Class"][star.GetStarType()]["SatelliteRoll" + i].AsInt);
            foreach (var orbit in system["Planets"].Keys)
            {
                var planet = system["Planets"][orbit];
                Assert.InRange(int.Parse(orbit), 1, maxOrbits);
                // Gas giants never take orbit 1, and they skip the size, richness and table checks
                // below.
                if (planet["Type"].Value.StartsWith("GasGiant"))
                {
                    giants++;
                    Assert.NotEqual("1", orbit);
                    continue;
                }
                planets++;
                Assert.Contains(planet["Size"].Value, sizes);
                Assert.NotEqual("UltraRich", planet["Richness"].Value);
                // MaxPopulation must equal the Population cell for size then type, and Gravity
                // must equal the Gravity cell for richness then size.
                Assert.Equal(population[planet["Size"]][planet["Type"]].AsInt, planet["MaxPopulation"].AsInt);
                Assert.Equal(gravity[planet["Richness"]][planet["Size"]].Value, planet["Gravity"].Value);
            }
            foreach (var orbit in system["Asteroids"].Keys)
            {
                belts++;
                Assert.Equal("asteroid_orbit" + orbit, system["Asteroids"][orbit].Value);
                // A belt and a planet never share an orbit. With SimpleJSON, a missing key
                // compares equal to null.
                Assert.True(system["Planets"][orbit] == null);
            }
            foreach (var orbit in system["Stars"]["CompStar"].Keys)
            {
                companions++;
                // The comparison is exact, so the mixed capitals of these five type names matter.
                Assert.Contains(system["Stars"]["CompStar"][orbit]["type"].Value, new[] { "Blue", "orange", "Red", "white", "yellow" });
                Assert.True(system["Asteroids"][orbit] == null && system["Planets"][orbit] == null);
            }
        }
        Assert.True(planets > 0 && giants > 0 && belts > 0);
        // Across the whole galaxy, companion stars are fewer than asteroid belts.
        Assert.True(companions < belts);
    }

    [Fact]
    public void OrbitAnglesFillTheSectorsFromTheLast()
    {
        NewGalaxy("SECTORS", Size.Legendary);
        // Orbit n uses centre n-1: orbits 1 to 4 sit at 360, 270, 180 and 90, and orbits 5 to 8
        // all sit at 90. For example, orbit 2 needs an angle from 225 to 314.
        var centres = new[] { 360, 270, 180, 90, 90, 90, 90, 90 };
        int seen = 0;
        foreach (var star in Stars())
        {
            var planets = GalaxyManager._starSystems[star.GetStarName()]["Planets"];
            foreach (var orbit in planets.Keys)
            {
                var centre = centres[int.Parse(orbit) - 1];
                Assert.InRange(planets[orbit]["Angle"].AsFloat, centre - 45, centre + 44);
                seen++;
            }
        }
        // More than 20 orbits must be checked, so an almost empty galaxy cannot pass.
        Assert.True(seen > 20);
    }

    [Fact]
    public void NamesComeFromThePoolOnceAndNeverFromHomeSystems()
    {
        NewGalaxy("NAMES01", Size.Legendary);
        var names = Stars().Select(s => s.GetStarName()).ToList();
        // No star name is used twice.
        Assert.Equal(names.Count, names.Distinct().Count());
        var pool = Table("lor_starsystems");
        // lor_starsystems is a JSON array. Entries flagged Home System must never appear among the
        // generated star names.
        var homes = Enumerable.Range(0, pool.Count).Select(i => pool[i]).Where(n => n["Home System"].AsBool).Select(n => n["System Name"].Value).ToList();
        Assert.NotEmpty(homes);
        Assert.Empty(names.Intersect(homes));
        // The camera's LabelControl holds one galaxy label per star.
        Assert.Equal(names.Count, Game.Find("Main Camera").GetComponent<LabelControl>().GalaxyLabels.Count);
        var manager = Game.Get<GalaxyManager>("Galaxy");
        // The lookup is by race: Human gives the Sol entry and an unknown race gives null.
        Assert.Equal("Sol", manager.RequestStarSystemName("Human")["System Name"].Value);
        Assert.Null(manager.RequestStarSystemName("Nobody"));
    }

    private static int SystemWith(System.Func<JSONNode, bool> rule)
    {
        var stars = Stars();
        // Returns the list index of the first star whose Planets node satisfies the rule, or -1 if
        // none does. Callers use the result as an index into Stars().
        return stars.FindIndex(s => rule(GalaxyManager._starSystems[s.GetStarName()]["Planets"]));
    }

    [Fact]
    public void InfoBoxShowsPlanetGasGiantAndStarLines()
    {
        NewGalaxy("INFOBOX", Size.Huge);
        // Needs a system with a gas giant and at least one planet that has a Size, so both kinds
        // of info box can be shown.
        var index = SystemWith(p => p.Keys.Any(o => p[o]["Type"].Value.StartsWith("GasGiant")) && p.Keys.Any(o => p[o]["Size"] != null));
        var name = Stars()[index].GetStarName();
        var type = Stars()[index].GetStarType();
        OpenSystem(index);
        Assert.True(Game.Find("SystemViewContainer").activeSelf);
        Assert.False(Game.Find("GalaxyViewContainer").activeSelf);
        Assert.Equal(name, Game.Text("SystemName"));
        var planets = InfoBoxControler.Instance.PlanetsAndLabels;
        // PlanetsAndLabels maps each shown planet to its label text, which starts with the system
        // name and a space.
        var rocky = planets.Keys.First(p => !p.PType.Contains("GasGiant"));
        rocky.SendMessage("OnMouseEnter");
        // Five frames pass after the hover message before the info box labels are read.
        Game.Run("frames 5");
        Assert.Equal(planets[rocky], Game.Text("SystemViewContainer/InfoBox/PlanetName"));
        Assert.StartsWith(name + " ", planets[rocky]);
        Assert.Equal(rocky.PSize + ", " + rocky.PType, Game.Text("SystemViewContainer/InfoBox/TypeSizeLabel"));
        Assert.Equal(rocky.MaxPop + " Max Pop", Game.Text("SystemViewContainer/InfoBox/PopulationLabel"));
        Assert.EndsWith(", " + rocky.Gravity, Game.Text("SystemViewContainer/InfoBox/ResourceLabel"));
        // A hovered planet stops orbiting. Leaving it restores orbiting and hides the box.
        Assert.False(rocky.SgtSo.Orbit);
        rocky.SendMessage("OnMouseExit");
        Game.Run("frames 5");
        Assert.True(rocky.SgtSo.Orbit);
        Assert.False(Game.Find("SystemViewContainer/InfoBox").activeSelf);
        var giant = planets.Keys.First(p => p.PType.Contains("GasGiant"));
        giant.SendMessage("OnMouseEnter");
        // The gas giant text and the empty population line are already set without running any
        // frames.
        Assert.Equal("Gas Giant", Game.Text("SystemViewContainer/InfoBox/TypeSizeLabel"));
        Assert.Equal("", Game.Text("SystemViewContainer/InfoBox/PopulationLabel"));
        // A quick exit and re-enter must still leave the box shown after five frames.
        giant.SendMessage("OnMouseExit");
        giant.SendMessage("OnMouseEnter");
        Game.Run("frames 5");
        Assert.True(Game.Find("SystemViewContainer/InfoBox").activeSelf);
        giant.SendMessage("OnMouseExit");
        // The first child of TmpSystemViewGO is the star. Hovering it shows the name with a
        // trailing space and the star type, and it stops the planets from orbiting too.
        var star = Game.Find("TmpSystemViewGO/#0");
        star.SendMessage("OnMouseEnter");
        Assert.Equal(name + " ", Game.Text("SystemViewContainer/InfoBox/PlanetName"));
        Assert.EndsWith(type + " Type", Game.Text("SystemViewContainer/InfoBox/TypeSizeLabel"));
        Assert.False(rocky.SgtSo.Orbit);
        star.SendMessage("OnMouseExit");
        Assert.True(rocky.SgtSo.Orbit);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlanetAnglesAreSavedOnLeavingAndRestoredOnReopening()
    {
        NewGalaxy("ANGLES1", Size.Huge);
        // Picks the first system with any planet.
        var a = SystemWith(p => p.Keys.Any());
        var name = Stars()[a].GetStarName();
        OpenSystem(a);
        var planet = InfoBoxControler.Instance.PlanetsAndLabels.First();
        // The angle set here is what the save and the reopened view must carry.
        planet.Key.SgtSo.OrbitAngle = 123f;
        LeaveSystem();
        Assert.True(Game.Find("GalaxyViewContainer").activeSelf);
        // Visits a different system between the two visits of a, using index 1 when a is 0.
        OpenSystem(a == 0 ? 1 : 0);
        LeaveSystem();
        OpenSystem(a);
        // The planet objects are rebuilt on reopening, so the planet is matched by its label. The
        // angle may have advanced up to half a degree from 123.
        var again = InfoBoxControler.Instance.PlanetsAndLabels.First(p => p.Value == planet.Value).Key;
        Assert.InRange(again.SgtSo.OrbitAngle, 123f, 123.5f);
        // Reads the private static HoverPlanet delegate by reflection. A single handler after
        // three openings shows that handlers do not pile up.
        var hover = (System.Delegate)typeof(SystemViewPlanet).GetField("HoverPlanet", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Single(hover.GetInvocationList());
        var saved = DataPersistance.Load(Game.DataPath + "/saves/autosave/AutoGalaxySave.dat");
        // The autosave keys planet angles by system name and then by label, and the stored value
        // is within 1 of 123.
        Assert.Equal(123f, saved.SystemsData.SystemInfos[name].PlanetsAndPositions[planet.Value], 1);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SaveToASlotLoadItAndTheAutosave()
    {
        NewGalaxy("SAVES01", Size.Small);
        var map = Map();
        OpenSystem(0);
        // Opening a system has written the autosave file.
        Assert.True(File.Exists(Game.DataPath + "/saves/autosave/AutoGalaxySave.dat"));
        LeaveSystem();
        // The first ExpandMenuBox call brings the drop-down to alpha 1 within five frames. The
        // second call deactivates it within ten.
        Game.Run("send GalaxyGUI ExpandMenuBox", "frames 5");
        Assert.Equal(1f, Game.Get<UIPanel>("GalaxyGUI/DropDownMenu").alpha);
        Game.Run("send GalaxyGUI ExpandMenuBox", "frames 10");
        Assert.False(Game.Find("GalaxyGUI/DropDownMenu").activeSelf);
        // Both slots use the name Empire, so a single file is written at
        // saves/Empire/GalaxySave.dat. SaveBut3 holds name;None;size;shape;path.
        SaveAsEmpire(3);
        SaveAsEmpire(4);
        Assert.True(File.Exists(Game.DataPath + "/saves/Empire/GalaxySave.dat"));
        Assert.Equal("Empire;None;Small;Cluster;" + Game.DataPath + "/saves/Empire/GalaxySave.dat", PlayerPrefs.GetString("SaveBut3"));
        // An autosave/old directory is created before the load menu opens.
        Directory.CreateDirectory(Game.DataPath + "/saves/autosave/old");
        Game.Run("send GalaxyGUI ToggleLoad");
        Assert.Equal("Empire", Game.Text("GalaxyGUI/LoadMenu/LevelBut3/CustomName"));
        Assert.Equal("Size : Small", Game.Text("GalaxyGUI/LoadMenu/AutoSaveButton/SizeLabel"));
        Game.Run("send GUIManager GoBackToMM", "frames 1");
        // GoBackToMM loads mainmenu_test, and because an autosave exists, Continue is shown.
        Assert.Equal("mainmenu_test", Application.loadedLevelName);
        Assert.True(Game.Find("GUI/MainMenuElements/Continue").activeSelf);
        // Loading slot 3 from the main menu rebuilds the map as it was when saved.
        Game.Run("send GUI ToggleLoadingScreen", "send GUI/LoadScreen/LevelBut3 OnClick", "frames 2");
        Assert.Equal(map, Map());
        Game.Run("send GalaxyGUI StartNewGame", "frames 1");
        Assert.True(Game.Find("GUI/NewGameWindow").activeSelf);
        // Continue loads the autosave, which gives the same map again.
        Game.Run("send GUI ContinueGame", "frames 2");
        Assert.Equal(map, Map());
        // NewGameStart from the galaxy makes a galaxy with a different map.
        Game.Run("send GalaxyGUI StartNewGame", "frames 1", "send GUI NewGameStart", "frames 2");
        Assert.NotEqual(map, Map());
        // After the new galaxy is saved to slot 5, loading slot 4 still gives the first map. This
        // holds both from the galaxy's load menu and from the main menu's load screen.
        SaveAsEmpire(5);
        Game.Run("send GalaxyGUI ToggleLoad", "send GalaxyGUI/LoadMenu/LevelBut4 OnClick", "frames 2");
        Assert.Equal(map, Map());
        Game.Run("send GUIManager GoBackToMM", "frames 1", "send GUI ToggleLoadingScreen", "send GUI/LoadScreen/LevelBut4 OnClick", "frames 2");
        Assert.Equal(map, Map());
        Assert.Empty(Engine.Errors);
    }

    private static void SaveAsEmpire(int slot)
    {
        // Opens the save panel, puts Empire in the chosen SaveBut slot's input label, submits the
        // name and saves.
        Game.Run("send GalaxyGUI OpenSaveMenu", "set GalaxyGUI/SavePanel/SaveBut" + slot + "/Input/Label UILabel text Empire",
            "send GalaxyGUI FormEntry Empire", "send GalaxyGUI SaveToSlot");
    }

    [Fact]
    public void CameraStaysInsideItsBoundsAndLabelsHideAboveTheLimit()
    {
        NewGalaxy("CAMERA1", Size.Tiny);
        var camera = Game.Get<StrategicCamera>("Main Camera");
        // Tiny size bounds the camera to -5..5 sideways and -12..12 forward.
        Assert.Equal(new[] { -5f, 5f, -12f, 12f }, new[] { camera.MinLeft, camera.MaxLeft, camera.MinUp, camera.MaxUp });
        Game.Run("key D down", "key W down", "frames 70", "key D up", "key W up");
        // Holding D and W for 70 frames pins the camera at the corner x = 5, z = 12, at height 40.
        Assert.Equal(new Vector3(5, 40, 12), camera.transform.position);
        var label = Game.Get<LabelControl>("Main Camera").GalaxyLabels[0];
        // Scrolling out lifts the camera above 60, where the galaxy labels are hidden. Holding R
        // for 60 frames brings it back below 60, and the labels show again.
        Game.Run("scroll -10", "frames 20");
        Assert.True(camera.transform.position.y > 60);
        Assert.False(label.activeSelf);
        Game.Run("key R down", "frames 60", "key R up", "frames 10");
        Assert.True(camera.transform.position.y < 60);
        Assert.True(label.activeSelf);
        NewGalaxy("CAMERA1", Size.Medium, Shape.Spiral);
        // A Medium spiral widens the sideways limit to 55.
        Assert.Equal(55f, Game.Get<StrategicCamera>("Main Camera").MaxLeft);
    }
}
