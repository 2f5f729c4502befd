/*
 * Generates and displays star systems for a galaxy map, and keeps each generated system as a JSON
 * tree in a static cache keyed by system name. Generation rolls Unity's random generator against
 * ranges read from JSON tables in Resources. One roll sets the orbit count, each orbit rolls a
 * satellite type, and each planet rolls size, richness and type from a table chosen by star class.
 * Star names are drawn at random from unused entries of a name list, with home systems reserved
 * per species. Per-frame input swaps between galaxy and system views: entering rebuilds
 * GameObjects from the cached tree, and leaving destroys them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Galaxy;
using Assets.Scripts.Galaxy.Planets;
using Assets.Scripts.Galaxy.Star;
using Assets.Scripts.Managers;
using SimpleJSON;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Galaxy
{
    public class GalaxyManager : MonoBehaviour
    {
        /// <summary>
        /// Planet GameObjects spawned for the system currently on screen. The list is cleared at
        /// the start of every InstantiateStarSystem call.
        /// </summary>
        public static List<GameObject> CurenStarSystemGO = new List<GameObject>();

        private JSONNode _starNamesJson;
        /// <summary>
        /// Cache of every generated system, keyed by name, with child nodes "Stars", "Planets",
        /// "Asteroids" and "System". It is static, so the static SpawnCompStar can write to it.
        /// </summary>
        public static JSONClass _starSystems;
        private JSONNode _currentSystem;
        /// <summary>
        /// Indices into _starNamesJson still free for random handout; home-system indices are never
        /// added to this list.
        /// </summary>
        private List<int> _unusedStarNamesIndex = new List<int>();
        private List<int> _usedStarNamesIndex = new List<int>();

        /// <summary>
        /// Parsed JSON keyed by Resources asset name, filled lazily by LoadJson so each asset is
        /// parsed once.
        /// </summary>
        private readonly Dictionary<string, JSONNode> _jsonFiles = new Dictionary<string, JSONNode>();

        private JSONNode _starGenJson;
        private JSONNode _systemGenJson;
        private JSONNode _populationJson;
        private JSONNode _gravityJson;

        /// <summary>
        /// Maps species name to the index of its home-system entry in _starNamesJson.
        /// </summary>
        private readonly Dictionary<string, int> _homeSystems = new Dictionary<string, int>();

        private GalaxyGenerator _galaxyGenerator;
        private string _curSysName;
        /// <summary>
        /// Gas giants placed so far in the system being generated; GenerateNewStarSystem resets it
        /// to zero.
        /// </summary>
        private int numOfGasGiants = 0;

        /// <summary>
        /// Resets the system cache and preloads the four generation tables. Every later generation
        /// step reads these fields, so this must run before any system is generated.
        /// </summary>
        private void Awake()
        {
            _starSystems = new JSONClass();
            _galaxyGenerator = GameObject.Find("GalaxyCreator").GetComponent<GalaxyGenerator>();


            _starGenJson = LoadJson("StarGen");
            _systemGenJson = LoadJson("SystemGen");
            _populationJson = LoadJson("Population");
            _gravityJson = LoadJson("Gravity");
        }


        private void Start()
        {
            GameManager.Instance.GameState = GameStates.GalaxyView;
        }

        /// <summary>
        /// GameManager.Load acts as a one-frame request: it is cleared at the end of this block
        /// whether or not a system was entered.
        /// </summary>
        private void Update()
        {
            if (GameManager.Instance.Load)
            {
                // A left click while in galaxy view enters system view, but only if GameManager
                // has a current system selected.
                if (Input.GetMouseButton(0) && GameManager.Instance.GameState == GameStates.GalaxyView)
                {
                    if (GameManager.Instance.GetCurrentSystem() == null)
                    {
                        return;
                    }
                    else
                    {
                        GameManager.Instance.GameState = GameStates.SystemView;
                        GameManager.Instance.GalaxyViewContainer.SetActive(false);
                        GameManager.Instance.SystemViewContainer.SetActive(true);
                        Instantiate(Resources.Load("ProFlareSetup"));
                        LabelControl.Instance.HideLabels();

                        // _currentSystem and _curSysName must be set before InstantiateStarSystem,
                        // which reads the cached tree through _currentSystem.
                        _currentSystem = (JSONNode)GameManager.Instance.GetCurrentSystem();
                        _curSysName = GameManager.Instance.CurentSystemName;
                        InstantiateStarSystem();
                        SystemViewGUI.Instance.SetSystemName(GameManager.Instance.CurentSystemName);
                        InfoBoxControler.Instance.InitInfoBox(GameManager.Instance.CurentSystemName);
                    }
                }

                GameManager.Instance.Load = false;
            }

            // A right click in system view tears down everything built for it: orbit lines found
            // by name, the flare setup clone, and the TmpSystemViewGO root that parents the stars,
            // planets, nebula and asteroids.
            if (Input.GetMouseButton(1) && GameManager.Instance.GameState == GameStates.SystemView)
            {
                GameManager.Instance.GameState = GameStates.GalaxyView;

                InfoBoxControler.Instance.ClearPlanetEntries();

                foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
                {
                    if (go.name == "Vector Orbit Ring")
                    {
                        Destroy(go);
                    }
                }

                Destroy(GameObject.Find("ProFlareSetup(Clone)"));
                Destroy(GameObject.Find("TmpSystemViewGO"));
                GameManager.Instance.GalaxyViewContainer.SetActive(true);
                GameManager.Instance.SystemViewContainer.SetActive(false);
                LabelControl.Instance.ShowLabels();
            }
        }

        /// <summary>
        /// Scene-based entry point: loading SystemViewScene builds the current system, and loading
        /// GalaxyViewScene rebuilds the star-name pools.
        /// </summary>
        private void OnLevelWasLoaded()
        {
            if (Application.loadedLevelName == "SystemViewScene")
            {
                _currentSystem = (JSONNode)GameManager.Instance.GetCurrentSystem();
                _curSysName = GameManager.Instance.CurentSystemName;
                InstantiateStarSystem();
            }

            if (Application.loadedLevelName == "GalaxyViewScene")
            {
                LoadStarNames();
            }
        }

        /// <summary>
        /// Seeds Unity's global generator, so the same seed followed by the same sequence of
        /// generation calls gives the same systems.
        /// </summary>
        public void SetRandomSeed(int seed)
        {
            Random.seed = seed;
        }

        /// <summary>
        /// Rebuilds the name pools from the "lor_starsystems" list. Entries flagged "Home System"
        /// go into _homeSystems keyed by species, and every other index becomes available for
        /// random handout. Two home entries with the same species make Dictionary.Add throw.
        /// </summary>
        public void LoadStarNames()
        {
            _starNamesJson = LoadJson("lor_starsystems");

            _unusedStarNamesIndex.Clear();
            _usedStarNamesIndex.Clear();
            _homeSystems.Clear();

            for (int i = 0; i < _usedStarNamesIndex.Count; i++)
            {
                _usedStarNamesIndex.Remove(_usedStarNamesIndex[i]);
            }

            for (int i = 0; i < _starNamesJson.Count; i++)
            {
                if (_starNamesJson[i]["Home System"].AsBool)
                {
                    _homeSystems.Add(_starNamesJson[i]["Species"], i);
                }
            }

            for (int i = 0; i < _starNamesJson.Count; i++)
            {
                // Example: with 5 entries where index 2 is a home system, the unused pool becomes
                // 0, 1, 3, 4.
                if (!_homeSystems.ContainsValue(i))
                {
                    _unusedStarNamesIndex.Add(i);
                }
            }
        }

        /// <summary>
        /// Returns the cached node when present. Otherwise it loads and parses the TextAsset and
        /// caches the result. A missing asset returns null and is not cached, so later calls try to
        /// load it again.
        /// </summary>
        private JSONNode LoadJson(string name)
        {
            if (_jsonFiles.ContainsKey(name))
            {
                return _jsonFiles[name];
            }

            var textAsset = (TextAsset) Resources.Load(name);
            if (textAsset == null) return null;
            _jsonFiles.Add(name, JSON.Parse(textAsset.text));
            return _jsonFiles[name];
        }

        /// <summary>
        /// With a species name, returns that species' home-system entry, or null if the species has
        /// none; this does not touch the pools. Without one, it moves a random unused index to the
        /// used list and returns that entry.
        /// </summary>
        public JSONNode RequestStarSystemName(string homeSystem = null)
        {
            if (homeSystem != null)
            {
                if (_homeSystems.ContainsKey(homeSystem))
                {
                    int homeSystemIndex;
                    _homeSystems.TryGetValue(homeSystem, out homeSystemIndex);

                    return _starNamesJson[homeSystemIndex];
                }

                return null;
            }

            if (_unusedStarNamesIndex.Count != 0)
            {
                var randomMemberIndex = _unusedStarNamesIndex[Random.Range(0, _unusedStarNamesIndex.Count)];
                _unusedStarNamesIndex.Remove(randomMemberIndex);
                _usedStarNamesIndex.Add(randomMemberIndex);

                return _starNamesJson[randomMemberIndex];
            }
            else
            {
                // When the pool is empty, the result is a JSON string node whose text is "null",
                // not a null reference.
                return "null";
            }
        }

        /// <summary>
        /// Returns the cached system for a name, and generates it on first request. The main star's
        /// type and size are written first, and later reads in InstantiateStarSystem rely on them.
        /// </summary>
        public JSONNode GetStarSystemByNameAndType(string name, string type, string starSize)
        {
            if (_starSystems[name] == null)
            {
                _starSystems[name]["Stars"]["MainStar"]["type"] = type;
                _starSystems[name]["Stars"]["MainStar"]["size"] = starSize;
                GenerateNewStarSystem(name, type, starSize);
            }

            return _starSystems[name];
        }

        public void FlagNebulae(string name, string nebulae)
        {
            _starSystems[name]["System"]["Nebulae"] = nebulae;
        }

        /// <summary>
        /// The orbit count is the 1–10 roll itself, taken only when some SatelliteRoll1..10 entry
        /// for the star class equals it; otherwise it stays 0 and no orbits are made. Orbits are
        /// generated in order 1..n, so orbit 1 runs while numOfGasGiants is still 0.
        /// </summary>
        private void GenerateNewStarSystem(string name, string starType, string starSize)
        {
            var numOfOrbits = 0;
            numOfGasGiants = 0;
            var orbitRoll = Random.Range(1, 11);
            for (var i = 1; i < 11; i++)
            {
                if (orbitRoll == _starGenJson["Class"][starType]["SatelliteRoll" + i].AsInt)
                {
                    numOfOrbits = _starGenJson["Class"][starType]["SatelliteRoll" + i].AsInt;
                }
            }

            // Angles are computed once for all orbits and indexed by orbit - 1 when planets are
            // placed.
            var orbitAngles = GetOrbitAngles(numOfOrbits);
            for (var orbit = 1; orbit <= numOfOrbits; orbit++)
            {
                GenerateOrbit(orbit, orbitAngles, starType, name);
            }
        }


        /// <summary>
        /// Rolls 1–10 against this orbit's ranges to pick a satellite type, then writes it into the
        /// system's tree. A CompStar that fails its second roll turns into an asteroid belt.
        /// </summary>
        private void GenerateOrbit(int orbit, float[] orbitAngles, string type, string name)
        {
            var satTypes = new[] {"Asteroid", "CompStar", "GasGiant", "Planet"};
            var roll = Random.Range(1, 11);

            var sType = GetSatType(orbit, satTypes, roll, null);
            // Orbit 1 is rerolled until it is not a gas giant. Passing the current type back means
            // a roll that matches no range keeps "GasGiant" and the loop rolls again.
            while (orbit == 1 && sType == "GasGiant" && numOfGasGiants <= 2)
            {
                roll = Random.Range(1, 11);
                sType = GetSatType(orbit, satTypes, roll, sType);
            }

            if (sType == "CompStar")
            {
                sType = SpawnCompStar(orbit, name, roll, sType);
            }

            if (sType == "Asteroid")
            {
                _starSystems[name]["Asteroids"][orbit.ToString()] = "asteroid_orbit" + orbit;
            }

            if (sType == "GasGiant")
            {
                SpawnGasGiant(orbit, orbitAngles, name);
                numOfGasGiants++;
            }

            if (sType == "Planet")
            {
                SpawnPlanet(orbit, orbitAngles, type, name);
            }
        }

        /// <summary>
        /// Checks the roll against each type's Min..Max range for this orbit in SystemGen. If
        /// ranges overlap, the last matching type in the array wins; if none matches, the passed-in
        /// type is returned unchanged.
        /// </summary>
        private string GetSatType(int orbit, string[] satTypes, int satTypeRoll, string sType)
        {
            foreach (var type in satTypes)
            {
                if (satTypeRoll >= _systemGenJson["Star"]["Orbit" + orbit][type + "Min"].AsInt && satTypeRoll <= _systemGenJson["Star"]["Orbit" + orbit][type + "Max"].AsInt)
                {
                    sType = type;
                }
            }

            return sType;
        }

        /// <summary>
        /// A companion star survives only if a fresh 1–10 roll equals the original roll (a 1 in 10
        /// chance). It then gets a random colour and size "Small"; otherwise the orbit becomes
        /// "Asteroid".
        /// </summary>
        private static string SpawnCompStar(int orbit, string name, int satTypeRoll, string sType)
        {
            if (Random.Range(1, 11) == satTypeRoll)
            {
                var starTypes = new[] {"Blue", "orange", "Red", "white", "yellow"};
                var index = Random.Range(0, starTypes.Length);
                var starType = starTypes[index];
                _starSystems[name]["Stars"]["CompStar"][orbit.ToString()]["type"] = starType;
                _starSystems[name]["Stars"]["CompStar"][orbit.ToString()]["size"] = "Small";
            }
            else
            {
                sType = "Asteroid";
            }

            return sType;
        }

        /// <summary>
        /// Writes a GasGiant1..GasGiant5 type, a tilt in −15..15 and this orbit's precomputed
        /// angle. The ring roll is 0–100, so values 0–49 give a ring: 50 of 101 outcomes.
        /// </summary>
        private void SpawnGasGiant(int orbit, float[] orbitAngles, string name)
        {
            var gasGiant = Random.Range(1, 6);
            var tilt = Random.Range(-15f, 15f);
            _starSystems[name]["Planets"][orbit.ToString()]["Tilt"].AsFloat = tilt;
            _starSystems[name]["Planets"][orbit.ToString()]["Type"] = "GasGiant" + gasGiant;
            _starSystems[name]["Planets"][orbit.ToString()]["Angle"].AsFloat = orbitAngles[orbit - 1];

            var hasRing = Random.Range(0, 101);

            if (hasRing < 50)
            {
                SpawnRing(orbit, name);
            }
        }

        /// <summary>
        /// The generation table is named from an optional "Old" prefix plus the star class plus
        /// "StarGen". For example, an old galaxy with a class "G" star loads "OldGStarGen".
        /// </summary>
        private void SpawnPlanet(int orbit, float[] orbitAngles, string type, string name)
        {
            string typepref = string.Empty;
            var planetSizes = new[] {"Tiny", "Small", "Medium", "Large", "Huge"};
            var planetRichnesess = new[] {"UltraPoor", "Poor", "Abundant", "Rich", "UltraRich"};
            var planetTypes = new[] {"Radiated", "Toxic", "Barren", "Desert", "Tundra", "Ocean", "Swamp", "Arid", "Terran", "Gaia"};

            if (_galaxyGenerator.galaxyAge == Age.Old)
            {
                typepref = "Old";
            }

            var orbitJson = LoadJson(typepref + type + "StarGen");

            var planetSize = SetPlanetSize(orbit, type, planetSizes, orbitJson);
            var planetRichness = SetRichness(orbit, type, planetRichnesess, orbitJson);
            var planetType = SetPlanetType(orbit, type, planetTypes, orbitJson);

            var hasRing = Random.Range(0, 101);
            // Planets get a ring only on rolls 0–4 of 0–100, which is 5 of 101 outcomes.
            if (hasRing < 5)
            {
                SpawnRing(orbit, name);
            }

            SetupPlanet(orbit, orbitAngles, name, planetSize, planetRichness, planetType);
        }

        /// <summary>
        /// Writes ring data under the planet's orbit node. A 0–100 roll below 5 flags a 90-degree
        /// tilt, and the ring type is 1–5. SetupPlanet writes different keys of the same node
        /// later, so the ring data is kept.
        /// </summary>
        private void SpawnRing(int orbit, string name)
        {
            var ninetyTilt = false;
            var ninetyTiltRoll = Random.Range(0, 101);

            if (ninetyTiltRoll < 5)
            {
                ninetyTilt = true;
            }

            var ringType = Random.Range(1, 6);
            _starSystems[name]["Planets"][orbit.ToString()]["Ring"]["90DegTilt"].AsBool = ninetyTilt;
            _starSystems[name]["Planets"][orbit.ToString()]["Ring"]["Type"] = ringType.ToString();
            _starSystems[name]["Planets"][orbit.ToString()]["Special"] = "Rings";
        }

        /// <summary>
        /// Stores the planet's placement and traits. Gravity is looked up by richness then size,
        /// and MaxPopulation by size then type. Population starts at 0.
        /// </summary>
        private void SetupPlanet(int orbit, float[] orbitAngles, string name, string planetSize, string planetRichness, string planetType)
        {
            _starSystems[name]["Planets"][orbit.ToString()]["Angle"].AsFloat = orbitAngles[orbit - 1];
            _starSystems[name]["Planets"][orbit.ToString()]["Tilt"].AsFloat = Random.Range(-30f, 30f);
            _starSystems[name]["Planets"][orbit.ToString()]["Type"] = planetType;
            _starSystems[name]["Planets"][orbit.ToString()]["Size"] = planetSize;
            _starSystems[name]["Planets"][orbit.ToString()]["Richness"] = planetRichness;
            _starSystems[name]["Planets"][orbit.ToString()]["Gravity"] = _gravityJson["Gravity"][planetRichness][planetSize];
            _starSystems[name]["Planets"][orbit.ToString()]["MaxPopulation"].AsInt = _populationJson["Population"][planetSize][planetType].AsInt;
            _starSystems[name]["Planets"][orbit.ToString()]["Population"].AsInt = 0;
        }

        /// <summary>
        /// Rolls 1–100 against each type's Min..Max range for this orbit. The last match in array
        /// order wins, and the result is empty when nothing matches.
        /// </summary>
        private static string SetPlanetType(int orbit, string type, string[] planetTypes, JSONNode orbitJson)
        {
            var planetType = string.Empty;
            var planetTypeRoll = Random.Range(1, 101);
            foreach (var planetTypeName in planetTypes)
            {
                if ((planetTypeRoll >= orbitJson[type + "Type"]["PlanetOrbit" + orbit][planetTypeName + "Min"].AsInt) && (planetTypeRoll <= orbitJson[type + "Type"]["PlanetOrbit" + orbit][planetTypeName + "Max"].AsInt))
                {
                    planetType = planetTypeName;
                }
            }

            return planetType;
        }

        /// <summary>
        /// Same lookup as SetPlanetType, but with a 1–10 roll over the richness ranges.
        /// </summary>
        private static string SetRichness(int orbit, string type, string[] planetRichnesess, JSONNode orbitJson)
        {
            var planetRichness = string.Empty;
            var planetRichRoll = Random.Range(1, 11);
            foreach (var richness in planetRichnesess)
            {
                if ((planetRichRoll >= orbitJson[type + "Type"]["PlanetOrbit" + orbit][richness + "Min"].AsInt) && (planetRichRoll <= orbitJson[type + "Type"]["PlanetOrbit" + orbit][richness + "Max"].AsInt))
                {
                    planetRichness = richness;
                }
            }

            return planetRichness;
        }

        /// <summary>
        /// Same lookup as SetPlanetType, but with a 1–10 roll over the size ranges.
        /// </summary>
        private static string SetPlanetSize(int orbit, string type, string[] planetSizes, JSONNode orbitJson)
        {
            var planetSize = string.Empty;
            var planetSizeRoll = Random.Range(1, 11);
            foreach (var size in planetSizes)
            {
                if ((planetSizeRoll >= orbitJson[type + "Type"]["PlanetOrbit" + orbit][size + "Min"].AsInt) && (planetSizeRoll <= orbitJson[type + "Type"]["PlanetOrbit" + orbit][size + "Max"].AsInt))
                {
                    planetSize = size;
                }
            }

            return planetSize;
        }

        /// <summary>
        /// Spreads orbits over four 90-degree sectors. Each orbit takes the highest-numbered sector
        /// not yet used and a whole-number angle within ±45 of that sector's centre.
        /// </summary>
        private float[] GetOrbitAngles(int numOfOrbits)
        {
            var numberOfFillsPerSector = new int[4];
            var orbitAngles = new float[numOfOrbits];
            var chosenSector = 0;
            for (var i = 0; i < numOfOrbits; i++)
            {
                for (var j = 0; j < numberOfFillsPerSector.Length; j++)
                {
                    if (numberOfFillsPerSector[j] == 0)
                    {
                        chosenSector = j;
                    }
                }

                numberOfFillsPerSector[chosenSector]++;
                // Worked case for 5 orbits: sector 3 gives 315–404, then 225–314, then 135–224,
                // then 45–134. A fifth orbit finds no empty sector, so chosenSector stays 0 and it
                // lands in 45–134 again.
                orbitAngles[i] = Random.Range(((chosenSector + 1) * 90) - 45, ((chosenSector+ 1) * 90) + 45);
            }
            
            return orbitAngles;
        }

        /// <summary>
        /// Builds the current system's GameObjects under a new "TmpSystemViewGO" root, which the
        /// right-click teardown destroys by name. Every object is created from a prefab whose name
        /// is built from the cached tree.
        /// </summary>
        private void InstantiateStarSystem()
        {
            CurenStarSystemGO.Clear();

            var starSystem = new GameObject("TmpSystemViewGO");

            var orbitCount = 0;
            var starGenTextAsset = Resources.Load<TextAsset>("StarGen");
            var starGenJson = JSON.Parse(starGenTextAsset.text);

            string starClass = _starSystems[_currentSystem]["Stars"]["MainStar"]["type"];
            string starSize = _starSystems[_currentSystem]["Stars"]["MainStar"]["size"];

            // Ordinary star classes use the prefab named by "<size> prefab" in StarGen. The
            // neutron star, white dwarf and Y classes below use their "Close prefab" entry.
            if (starClass != "NeutronStar1" && starClass != "NeutronStar2" && starClass != "NeutronStar3" && starClass != "NeutronStar4" && starClass != "NeutronStar5" && starClass != "WhiteDwarf" && starClass != "Y")
            {
                Debug.Log(starClass);
                var mainStarLOD = (GameObject)Instantiate(Resources.Load("Star_" + (string)starGenJson["Class"][starClass][starSize + " prefab"]), new Vector3(0, 0, 0), Quaternion.identity);
                mainStarLOD.GetComponent<SystemViewStar>().Init(0f, 0, starClass, starSize, string.Empty);
                mainStarLOD.transform.parent = starSystem.transform;
            }

            if (starClass == "NeutronStar1" || starClass == "NeutronStar2" || starClass == "NeutronStar3" || starClass == "NeutronStar4" || starClass == "NeutronStar5" || starClass == "WhiteDwarf" || starClass == "Y")
            {
                var mainStarLOD = (GameObject)Instantiate(Resources.Load("Star_" + (string)starGenJson["Class"][starClass]["Close prefab"]));
                mainStarLOD.GetComponent<SystemViewStar>().Init(0f, 0, starClass, starSize, string.Empty);
                mainStarLOD.transform.parent = starSystem.transform;
            }

            foreach (var node in _starSystems[_currentSystem].Keys)
            {
                if (node == "Stars")
                {
                    foreach (var star in _starSystems[_currentSystem][node].Keys)
                    {
                        if (star == "CompStar")
                        {
                            foreach (var orbit in _starSystems[_currentSystem][node][star].Keys)
                            {
                                orbitCount++;
                                string compStarType = _starSystems[_currentSystem][node][star][orbit]["type"];
                                var tmpStarType = string.Empty;
                                var currentOrbitDist = GetOrbitDistance(int.Parse(orbit));
                                var markerPos01 = new Vector3();

                                var starRotation = Random.Range(0, 360);
                                var compMK = string.Empty;
                                // Companion stars are lettered A–D in the order they are
                                // enumerated. The colour names are mapped to the spectral letters
                                // passed to SystemViewStar.
                                if (orbitCount == 1) { compMK = "A"; }
                                if (orbitCount == 2) { compMK = "B"; }
                                if (orbitCount == 3) { compMK = "C"; }
                                if (orbitCount == 4) { compMK = "D"; }

                                if (compStarType == "Blue") { tmpStarType = "B"; }
                                if (compStarType == "white") { tmpStarType = "F"; }
                                if (compStarType == "yellow") { tmpStarType = "G"; }
                                if (compStarType == "orange") { tmpStarType = "K"; }
                                if (compStarType == "Red") { tmpStarType = "M"; }

                                var mainStarLOD = (GameObject)Instantiate(Resources.Load("Star_" + (string)_starSystems[_currentSystem][node][star][orbit]["type"] + "_" + (string)_starSystems[_currentSystem][node][star][orbit]["size"]), markerPos01, Quaternion.identity);
                                mainStarLOD.GetComponent<SystemViewStar>().Init(currentOrbitDist, starRotation, tmpStarType, _starSystems[_currentSystem][node][star][orbit]["size"], compMK);

                                mainStarLOD.transform.parent = starSystem.transform;
                            }
                        }
                    }
                }

                if (node == "System")
                {
                    // The stored "Nebulae" string is used directly as a Resources prefab name.
                    var nebula = (GameObject)Instantiate(Resources.Load(_starSystems[_currentSystem][node]["Nebulae"]));
                    nebula.transform.parent = starSystem.transform;
                }

                if (node == "Planets")
                {
                    foreach (var orbit in _starSystems[_currentSystem]["Planets"].Keys)
                    {
                        var orbitRotation = Random.Range(0f, 360f);
                        // The z-rotation is the stored Tilt scaled by Mathf.Sin of a random value,
                        // so it falls between −Tilt and +Tilt.
                        var fr = Quaternion.Euler(new Vector3(0, 0, _starSystems[_currentSystem][node][orbit]["Tilt"].AsFloat * Mathf.Sin(orbitRotation)));
                        var planet_type = (string)_starSystems[_currentSystem][node][orbit]["Type"];
                        string planet_size = null;
                        string planet_richness = null;
                        if (planet_type != "GasGiant1" && planet_type != "GasGiant2" && planet_type != "GasGiant3")
                        {
                            planet_size = (string)_starSystems[_currentSystem][node][orbit]["Size"];
                            planet_richness = (string)_starSystems[_currentSystem][node][orbit]["Richness"];
                        }
                
                        var posOrbit = Vector3.zero;
                        var currentOrbitDist = GetOrbitDistance(int.Parse(orbit));

                        GameObject planetObject = null;

                        // Draws the blue orbit circle at this orbit's radius. The line is also
                        // handed to the planet through ThisVectorLine.
                        var newLine = VectrosityTools.MakeCircle(Vector3.zero, new Vector3(90f, 0, 0), Color.blue, 128, currentOrbitDist, starSystem);
         
                        // Rocky planets use the lowercased prefab name "planet_<type>_<size>". Gas
                        // giants use "planet_GasGiantN" with the stored capitalisation.
                        if (planet_type != "GasGiant1" && planet_type != "GasGiant2" && planet_type != "GasGiant3" && planet_type != "GasGiant4" && planet_type != "GasGiant5")
                        {
                            planetObject = (GameObject)Instantiate(Resources.Load("planet_" + planet_type.ToLower() + "_" + planet_size.ToLower()), posOrbit, fr);
                            CurenStarSystemGO.Add(planetObject);
                        }

                        if (planet_type == "GasGiant1" || planet_type == "GasGiant2" || planet_type == "GasGiant3" || planet_type == "GasGiant4" || planet_type == "GasGiant5")
                        {
                            planetObject = (GameObject)Instantiate(Resources.Load("planet_" + planet_type), posOrbit, fr);
                            CurenStarSystemGO.Add(planetObject);
                        }

                        planetObject.transform.parent = starSystem.transform;

                        foreach (var attribute in _starSystems[_currentSystem]["Planets"][orbit].Keys)
                        {
                            if (attribute == "Ring")
                            {
                                if (planet_type != "GasGiant1" && planet_type != "GasGiant2" && planet_type != "GasGiant3" && planet_type != "GasGiant4" && planet_type != "GasGiant5")
                                {
                                    // Ring prefabs are "ring_<Type>_<size>" for planets and
                                    // "ring_<Type>_gasgiant" for gas giants. FreezeRotation pins
                                    // the ring to the planet's tilt while it follows the planet as
                                    // a child.
                                    var ringObject = (GameObject)Instantiate(Resources.Load("ring_" + (string)_starSystems[_currentSystem]["Planets"][orbit][attribute]["Type"] + "_" + planet_size.ToLower()), new Vector3(), Quaternion.identity);
                                    ringObject.GetComponent<FreezeRotation>().init(fr);
                                    ringObject.transform.parent = planetObject.transform;
                                }

                                if (planet_type == "GasGiant1" || planet_type == "GasGiant2" || planet_type == "GasGiant3" || planet_type == "GasGiant4" || planet_type == "GasGiant5")
                                {
                                    var ringObject = (GameObject)Instantiate(Resources.Load("ring_" + (string)_starSystems[_currentSystem]["Planets"][orbit][attribute]["Type"] + "_gasgiant"), new Vector3(), Quaternion.identity);
                                    ringObject.GetComponent<FreezeRotation>().init(fr);
                                    ringObject.transform.parent = planetObject.transform;
                                }
                            }
                        }

                        var thisPlanet = planetObject.GetComponent<SystemViewPlanet>();
                        // The planet gets its orbit radius and precomputed angle, plus a reference
                        // to the shared system cache.
                        thisPlanet.init(currentOrbitDist, _starSystems[_currentSystem][node][orbit]["Angle"].AsFloat);
                        thisPlanet.SetInfo(_currentSystem, orbit, _starSystems[_currentSystem][node][orbit]["Type"].Value, _starSystems[_currentSystem][node][orbit]["Size"].Value, _starSystems);
                        thisPlanet.ThisVectorLine = newLine;
                    }
                }

                if (node == "Asteroids")
                {
                    foreach (var orbit in _starSystems[_currentSystem][node].Keys)
                    {
                        // The stored value "asteroid_orbitN" is loaded as the prefab, and its ring
                        // radius is set to that orbit's distance.
                        var asteroids = (GameObject)Instantiate(Resources.Load(_starSystems[_currentSystem][node][orbit]));
                        asteroids.GetComponent<SGT_AsteroidRing>().RingRadius = GetOrbitDistance(int.Parse(orbit));
                        asteroids.transform.parent = starSystem.transform;
                    }
                }
            }
        }

        /// <summary>
        /// Orbit radii are fixed per orbit number in SystemGen and do not depend on the star.
        /// </summary>
        private float GetOrbitDistance(int orbit)
        {
            return _systemGenJson["Star"]["Orbit" + orbit]["Radius"].AsFloat;
        }
    }
}
