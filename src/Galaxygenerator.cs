/*
 * Builds the galaxy map from new-game options: Awake reads size, shape, age, anomaly level and
 * seed and sets camera bounds, then Start seeds Unity's random generator, loads the numeric rules
 * and places stars by shape. A candidate position is redrawn while any object in galaxy or
 * galaxy_special lies within minimumDistance, so earlier objects constrain later ones. Each star's
 * type and size are rolled against ranges in the StarGen JSON, its prefab is spawned, and it is
 * named by GalaxyManager and labelled. Nebulae are then added near neutron stars and at random,
 * and stars near a nebula are flagged with it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Assets.Scripts.Galaxy;
using Assets.Scripts.Managers;
using SimpleJSON;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class GalaxyGenerator : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this scene. Keys are the star type names or nebula colours passed to
    /// InstantiateObject, and a hit here takes the place of loading from Resources.
    /// </summary>
    public static Dictionary<string, GameObject> CachedPrefabs = new Dictionary<string, GameObject>();

	public GameOptionsWrapped goWrapped;
	
	//galaxy
	public string galaxySeed;
	public Shape galaxyShape;
	public Size galaxySize;
	public Age galaxyAge;
    public Anomalies galaxyAnomalies;
	public float galaxyRadius;

	public int retries;
	public bool expandable;
	public float RandomTreshold;
	public int numberArms;
	public float SpinRate;
	public float CoreDensity;

	//galaxyCoreSize
	public float galaxyCoreSize;

    private static bool _isGenerated = false;

	public float LabelOffsetY;

	/// <summary>
	/// Set only when the rules are parsed fresh, and read only inside LoadJson.
	/// </summary>
	private SimpleJSON.JSONNode galaxyRuleset;
	private SimpleJSON.JSONNode starGenRuleset;

	/// <summary>
	/// Supplies system names, takes the same seed as Unity's generator, and receives the nebula
	/// flags at the end.
	/// </summary>
	private GalaxyManager galaxyManager;
	
	//game objects
	private List<GameObject> galaxy = new List<GameObject>();
    /// <summary>
    /// Black holes and nebulae. Both this list and galaxy block star placement, but nebula spacing
    /// is checked against this list alone.
    /// </summary>
    private List<GameObject> galaxy_special = new List<GameObject>();

	/// <summary>
	/// Star count from the rules; GenerateSpiral subtracts the core stars, so after a spiral run it
	/// holds only the arm stars.
	/// </summary>
	private int amount;
	private float minimumDistance;

	private GameObject parent;
	private GameObject special_parent;

    public GameObject LabelGameObject;

    private void Awake()
    {
        // Everything below, including reading the options, runs only in the scene named
        // GalaxyViewScene.
        if (Application.loadedLevelName != "GalaxyViewScene")
			return;

        GameManager.Instance.GalaxyViewContainer = GameObject.Find("GalaxyViewContainer");
        GameManager.Instance.SystemViewContainer = GameObject.Find("SystemViewContainer");
        GameManager.Instance.SystemViewContainer.SetActive(false);

		goWrapped = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper.NewGameOptions;

        LabelGameObject = (GameObject)Resources.Load("StarSystemName");

        //the random seed
        galaxyShape = goWrapped.SelectedShape;
        galaxySeed = goWrapped.GalaxyId;
        galaxySize = goWrapped.SelectedSize;
        galaxyAnomalies = goWrapped.SelectedAnomalies;
        galaxyAge = goWrapped.SelectedAge;

        // The camera moves to the saved position only when x differs from 90 and z differs from 0;
        // otherwise it keeps its scene position.
        if (goWrapped.x != 90 && goWrapped.z != 0)
        {
            Camera.main.transform.position = new Vector3(goWrapped.x, goWrapped.y, goWrapped.z);
        }

        // Bounds grow with size; from Medium up, Cluster gets tighter bounds than other shapes,
        // e.g. Medium cluster ±30/±36 against ±55/±50. A size not listed leaves the bounds
        // unchanged.
        switch (galaxySize)
        {
            case Size.Tiny:
                Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-5f, 5f, -12f, 12f);
                break;

			case Size.Small:
				Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-15f, 15f, -20f, 20f);
				break;
            case Size.Medium:
                if (galaxyShape == Shape.Cluster)
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-30f, 30f, -36f, 36f);
                else
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-55f, 55f, -50f, 50f);
                break;

            case Size.Large:
                if (galaxyShape == Shape.Cluster)
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-50f, 50f, -53f, 53f);
                else
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-55f, 55f, -60f, 60f);
                break;

            case Size.Huge:
                if (galaxyShape == Shape.Cluster)
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-66f, 66f, -71f, 71f);
                else
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-78f, 78f, -80f, 80f);
                break;

            case Size.Gigantic:
                if (galaxyShape == Shape.Cluster)
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-85f, 85f, -90f, 90f);
                else
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-105f, 105f, -110f, 110f);

                break;

            case Size.Legendary:
                if (galaxyShape == Shape.Cluster)
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-132f, 132f, -140f, 140f);
                else
                    Camera.main.GetComponent<StrategicCamera>().SetBoundaries(-145f, 145f, -150f, 150f);
                break;
        }
    }

    private void Start()
	{
        var sw = new Stopwatch();
        sw.Start();
        // Seeding must precede every Random call below, so one seed string reproduces one layout;
        // GalaxyManager is seeded with the same hash a few steps later.
        Random.seed = galaxySeed.GetHashCode();

        // Must run before any generator: it sets amount, galaxyRadius, minimumDistance and the
        // spiral values they read.
        LoadJson();

        //create game object parents
        parent = new GameObject("Stars");
        parent.transform.parent = GameObject.Find("GalaxyViewContainer").transform;
        special_parent = new GameObject("Specials");
        special_parent.transform.parent = GameObject.Find("GalaxyViewContainer").transform;

		galaxyManager = GameObject.Find("Galaxy").GetComponentInParent<GalaxyManager>();
		galaxyManager.SetRandomSeed(galaxySeed.GetHashCode());

        // Only Spiral and Cluster load a background prefab, named from size and shape, e.g.
        // "Large_Spiral".
        if (galaxyShape == Shape.Spiral)
        {
            var spiralHex = Instantiate(Resources.Load(Enum.GetName(typeof(Size), galaxySize) + "_Spiral")) as GameObject;
            spiralHex.transform.parent = GameObject.Find("GalaxyViewContainer").transform;
        }

        if (galaxyShape == Shape.Cluster)
        {
            var clusterHex = Instantiate(Resources.Load(Enum.GetName(typeof(Size), galaxySize) + "_Cluster")) as GameObject;
            clusterHex.transform.parent = GameObject.Find("GalaxyViewContainer").transform;
         }

        // Barred_Spiral reuses the spiral generator. The cluster radius is truncated to an int,
        // e.g. 12.7 becomes 12.
        switch (galaxyShape)
        {
            case Shape.Cluster:
                GenerateCluster(this.amount, (int)this.galaxyRadius);
                break;

            case Shape.Spiral:
                GenerateSpiral();
                break;

            case Shape.Barred_Spiral:
                GenerateSpiral();
                break;

            case Shape.Circle:
                GenerateCircle();
                break;
        }

        // Nebula placement reads the finished star list, and flagging needs both stars and
        // nebulae, so these two calls must stay last and in this order.
        GenerateNebulaes();

        FlagNebulaes();

        sw.Stop();

        Debug.Log("Galaxy generation time: " + sw.ElapsedMilliseconds + "ms");
    }

	private void LoadJson()
	{
        // Rules are parsed once per galaxy size and shape; a CacheGO object then holds them for
        // later loads of that galaxy.
        var cache = GameObject.Find("CacheGO");
        // The cache key joins size and shape with a space, e.g. "Large Spiral"; a missing CacheGO
        // or a different key forces a fresh parse.
        if (cache == null || cache.GetComponent<CacheGalgen>().GalaxySettings != galaxySize + " " + galaxyShape)
        {
    		TextAsset galaxyModel = (TextAsset)Resources.Load("galaxy_ruleset");
    		galaxyRuleset = JSON.Parse(galaxyModel.text);

    		galaxyModel = (TextAsset)Resources.Load("StarGen");
    		starGenRuleset = JSON.Parse(galaxyModel.text);

    		//reference to keep things shorter
    		amount = galaxyRuleset["Galaxy"][galaxySize.ToString()]["Stars"].AsInt;
    		// Every setting but the star count is read from the node "<Shape> Settings" under the
    		// size, e.g. "Spiral Settings" under "Large".
    		galaxyRadius = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["size"].AsFloat;
    		CoreDensity = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Core Density"].AsFloat;
    		SpinRate = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Spin Speed"].AsFloat;
    		RandomTreshold = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Random Treshold"].AsFloat;
    		galaxyCoreSize = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Core Size"].AsFloat;
    		numberArms = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Spiral Arms"].AsInt;
    		minimumDistance = galaxyRuleset["Galaxy"][galaxySize.ToString()][galaxyShape.ToString() + " Settings"]["Minimum Star Distance"].AsFloat; 

            // Only the values for this size and shape are cached, so they replace another
            // galaxy's.
            if (cache != null) Destroy(cache);
            var cachedGameObject = new GameObject("CacheGO");

            // The cache keeps the parsed StarGen JSON and the extracted numbers; that is all
            // generation needs, since galaxyRuleset is read nowhere else.
            cachedGameObject.AddComponent<CacheGalgen>().StarGenRuleset = starGenRuleset;
            cachedGameObject.GetComponent<CacheGalgen>().GalaxySettings = galaxySize + " " + galaxyShape;

            var galaxyRulesetObj = new GalaxyRuleset(amount, galaxyRadius, CoreDensity, SpinRate, RandomTreshold, galaxyCoreSize, numberArms, minimumDistance);

            cachedGameObject.GetComponent<CacheGalgen>().GalRuleset = galaxyRulesetObj;
        }
        else
        {
            var loadedGameObj = GameObject.Find("CacheGO").GetComponent<CacheGalgen>();
            var galaxyRulesetObj = loadedGameObj.GalRuleset;
            starGenRuleset = loadedGameObj.StarGenRuleset;

            // On a cache hit the same fields are copied back, so generation behaves as after a
            // fresh parse.
            amount = galaxyRulesetObj.Amount;
            galaxyRadius = galaxyRulesetObj.GalaxyRadius;
            CoreDensity = galaxyRulesetObj.CoreDensity;
            SpinRate = galaxyRulesetObj.SpinRate;
            RandomTreshold = galaxyRulesetObj.RandomTreshold;
            galaxyCoreSize = galaxyRulesetObj.GalaxyCoreSize;
            numberArms = galaxyRulesetObj.NumberArms;
            minimumDistance = galaxyRulesetObj.MinimumDistance;
        }
	}

    /// <summary>
    /// Flattens a uniform sample from a ball of the given radius onto y = 0, which leaves stars
    /// denser toward the centre than a uniform disc would. Each position is redrawn until
    /// CheckStarPosition accepts it. Spiral galaxies use this for their core.
    /// </summary>
    private void GenerateCluster(int stars, int radius)
    {
        for (int i = 0; i < stars; i++)
        {
            var retry = false;
            Vector3 pos;
            do
            {
                retry = false;
                pos = Random.insideUnitSphere * radius;
                pos.y = 0;
                if (CheckStarPosition(pos)) retry = true;
            } while (retry);
            BuildStar(pos);
        }
    }


	//Checks the star position so it's not too close to another star
	private bool CheckStarPosition(Vector3 starPos)
	{
        // True means too close: any star, black hole or nebula within minimumDistance rejects the
        // position. Empty lists give false.
        for (int i = 0; i < galaxy.Count; i++)
        {
            if (Vector3.Distance(starPos, galaxy[i].transform.position) < minimumDistance)
            {
                return true;
            }
        }


        for (int i = 0; i < galaxy_special.Count; i++)
        {
            if (Vector3.Distance(starPos, galaxy_special[i].transform.position) < minimumDistance)
            {
                return true;
            }
        }

		return false;
	}

	private void GenerateCircle()
	{
		var retry = false;

		for (int i = 0; i < this.amount; i++)
		{
			Vector3 pos;
			do
			{
				retry = false;
				pos = Random.insideUnitSphere * this.galaxyRadius;
				pos.y = 0;

				// The angle is drawn in degrees and passed to Sin and Cos as radians.
				float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;

				// Every star lands on the rim at exactly galaxyRadius from the origin at a random
				// angle; e.g. an angle of 90° gives x = radius, z = 0.
				float x1 = Mathf.Sin(angle) * this.galaxyRadius;
				float z1 = Mathf.Cos(angle) * this.galaxyRadius;

				pos.x = x1;
				pos.z = z1;
				pos.y = 0;

				if (CheckStarPosition(pos)) retry = true;

			} while (retry);
			BuildStar(pos);
		}
	}

	/// <summary>
	/// Returns a value in [0, fRange) skewed toward zero: the tangent of a uniform angle up to atan
	/// 6, scaled by fRange / 6. With Random.value 0.5 this is tan(atan(6) / 2) ≈ 0.85, times fRange
	/// / 6 ≈ 0.14 × fRange, so half the draws fall within the inner seventh.
	/// </summary>
	private float fHatRandom(float fRange)
	{
		float fMaxAngle = 4.0f * Mathf.Atan(6.0f);
		float fAngle = fMaxAngle * Random.value;
		return Mathf.Tan(fAngle / 4.0f) * fRange / 6.0f;
	}
	
	/// <summary>
	/// Inverse sampling of a density that falls linearly from 0 to fRange: an area A uniform in [0,
	/// fRange² / 2) maps to fRange − √(fRange² − 2A). Example: fRange 2, Random.value 0.5 gives A =
	/// 1 and 2 − √2 ≈ 0.59.
	/// </summary>
	private float fLineRandom(float fRange)
	{
		float fMaxArea = fRange * fRange / 2.0f;
		float fArea = fMaxArea * Random.value;
		return fRange - Mathf.Sqrt(fRange * fRange - 2.0f * fArea);
	}

	private void GenerateSpiral()
	{
		bool retry = false;
		Vector3 pos;
		
		// The integer division runs before the multiply: 250 stars at density 20 give 250 / 100 =
		// 2, times 20 = 40 core stars.
		int coreAmount = (int)(this.amount / 100 * this.CoreDensity);

		
		this.GenerateCluster(coreAmount, (int)this.galaxyCoreSize);
		
		this.amount -= coreAmount;

		// These are integer divisions; with 4 arms the swing is 10 / 4 = 2 and the arms start at
		// 0, 90, 180 and 270 degrees.
		int starsPerArm = this.amount / this.numberArms;
		float swingAmount = 10 / numberArms;
        float StartPerArmDiv = 360 / numberArms;

		for (int i = 0; i < this.numberArms; i++)
		{
			for (int ii = 0; ii < starsPerArm; ii++)
			{
				do
				{
					retry = false;
					float starDist = minimumDistance;
					// R is the distance from the centre. The angle in degrees adds the arm's
					// start, a twist of R × SpinRate and a small swing Z; e.g. arm 1 of 4 with R
					// 10, SpinRate 5 and Z 1 gives 90 + 50 + 1 = 141°. The sine term becomes world
					// z.
					float R = fHatRandom(this.galaxyRadius);
					float Z = fLineRandom(swingAmount);
					float rotationDegree = i * StartPerArmDiv;
					float x = (R * Mathf.Cos((Mathf.PI / 180.0f) * (rotationDegree + (R * this.SpinRate) + Z)));
					float y = (R * Mathf.Sin((Mathf.PI / 180.0f) * (rotationDegree + (R * this.SpinRate) + Z)));

					// Applies a random displacement factor to the placemet of stars, otherwise stars would sit perfectly on a curve
					pos = new Vector3(Random.Range(x - this.RandomTreshold, x + this.RandomTreshold), 0, Random.Range(y - this.RandomTreshold, y + this.RandomTreshold));
					
					// Arm stars inside the core radius are redrawn, because the cluster call above
					// already fills the core.
					if (Vector3.Distance(Vector3.zero, pos) < this.galaxyCoreSize)
					{
						retry = true;
					}
					
					if (CheckStarPosition(pos))
						retry = true;
				} while (retry);

				BuildStar(pos);
			}
		}
	}

	/// <summary>
	/// Requests the name once, then rolls type and size and spawns the star through exactly one of
	/// three paths.
	/// </summary>
	private void BuildStar(Vector3 pos)
	{
		// Initial value is false...
		var reroll = false;
		// Get a random system name
		var starName = this.GetSystemName();
		string ageMinKey = string.Empty;
		string ageMaxKey = string.Empty;

        do
		{
		    // reroll enters CheckAnomalieLevel as false and that method leaves a false value
		    // false, so the body runs once.
		    reroll = false;
			// Both rolls are floats in [1, 100]. The type roll is drawn first, and changing the
			// order of draws changes every seeded layout.
			var starTypeRoll = Random.Range(1f, 100f);
		    var starSizeRoll = Random.Range(1f, 100f);

		    this.CheckAnomalieLevel(ref reroll, ref starTypeRoll);

		    this.SetAgeMinAndMax(ref ageMinKey, ref ageMaxKey);

		    StarTypes starType = this.GetStarType(ageMinKey, ageMaxKey, starTypeRoll);

            //black holes, neutron stars and white dwarfs cant have planets... 
		    if (starType != StarTypes.BlackHole 
                && starType != StarTypes.NeutronStar 
                && starType != StarTypes.WhiteDwarf
                && starType != StarTypes.Y)
            {
                this.SpawnNonSpecialStar(pos, starName, starSizeRoll, starType);
            }

            if (starType == StarTypes.Y || starType == StarTypes.NeutronStar || starType == StarTypes.WhiteDwarf)
            {
		        this.SpawnSpecialStar(pos, starName, starSizeRoll, starType);
            }

            if (starType == StarTypes.BlackHole)
            {
                this.SpawnBlackHole(pos, starType);
            }
		} while (reroll);
	}

	private void SetAgeMinAndMax(ref string ageMinKey, ref string ageMaxKey)
	{
		//set the min and max for each age of galaxy
		switch (galaxyAge)
		{
		case Age.Young:
			ageMinKey = "YoungMin";
			ageMaxKey = "YoungMax";
			break;

		case Age.Average:
			ageMinKey = "AverageMin";
			ageMaxKey = "AverageMax";
			break;

		case Age.Old:
			ageMinKey = "OldMin";
			ageMaxKey = "OldMax";
			break;
		}
	}

	private StarTypes GetStarType(string ageMinKey, string ageMaxKey, float starTypeRoll)
	{
		//determine the star type
		foreach (StarTypes starType in Enum.GetValues(typeof(StarTypes)))
		{
            // Types are tested in enum declaration order with inclusive bounds, so where ranges
            // overlap the earlier type wins.
            if (starTypeRoll >= starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)][ageMinKey].AsFloat
					&& starTypeRoll <= starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)][ageMaxKey].AsFloat)
			{
				return starType;
			}
		}

		//black holes are the default if nothing has been found 
		return StarTypes.BlackHole;
	}

	private void SpawnBlackHole(Vector3 pos, StarTypes starType)
	{
        // Black holes use the "Prefab" key and skip InitStar, so they get no name, label or nebula
        // flag, yet as members of galaxy_special they still block nearby placement.
        var blackHole = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Prefab"], pos, Enum.GetName(typeof(StarTypes), starType));
		blackHole.transform.parent = special_parent.transform;
        blackHole.transform.Rotate(new Vector3(30, 30, 0));

        galaxy_special.Add(blackHole);
	}

	private void SpawnSpecialStar(Vector3 pos, JSONNode starName, float starSizeRoll, StarTypes starType)
	{
		GameObject starGameObject = null;

		StarSizes starSize = this.GetStarSize(starSizeRoll, starType);
		// Integer Random.Range excludes the maximum, so this is 1 to 5. It is drawn for every
		// special star, so all of them consume the same random values.
		int neutronRandom = Random.Range(1, 6);

		if (starType == StarTypes.NeutronStar)
		{
            // The roll is appended to the prefab name and, below, to the type string, e.g.
            // "NeutronStar3"; GenerateNebulaes finds these stars with Contains("NeutronStar").
            starGameObject = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Close prefab"] + neutronRandom, pos, Enum.GetName(typeof(StarTypes), starType));
		}

		if (starType != StarTypes.NeutronStar)
		{
            starGameObject = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Close prefab"], pos, Enum.GetName(typeof(StarTypes), starType));
		}

		// Size and type are written into the name node that Star.init receives.
		starName["size"] = Enum.GetName(typeof(StarSizes), starSize);
		starName["type"] = Enum.GetName(typeof(StarTypes), starType);

		string starTypeString = Enum.GetName(typeof(StarTypes), starType);

		if (starType == StarTypes.NeutronStar)
		{
			starTypeString = Enum.GetName(typeof(StarTypes), starType) + neutronRandom; 
		}

		starGameObject.transform.parent = parent.transform;

        InitStar(starName, starTypeString, starGameObject, starSize);
	}

	private void SpawnNonSpecialStar(Vector3 pos, JSONNode starName, float starSizeRoll, StarTypes starType)
	{
		GameObject starGameObject = null;
		StarSizes starSize = this.GetStarSize(starSizeRoll, starType);
		
		// The prefab key follows the rolled size: "Small prefab", "Medium prefab" or "Large
		// prefab".
		if (starSize == StarSizes.Small)
		{
			starGameObject = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Small prefab"], pos, Enum.GetName(typeof(StarTypes), starType));
		}
		
		if (starSize == StarSizes.Medium)
		{
            starGameObject = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Medium prefab"], pos, Enum.GetName(typeof(StarTypes), starType));
		}
		
		if (starSize == StarSizes.Large)
		{
            starGameObject = InstantiateObject("GalaxyMap_" + (string)starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["Large prefab"], pos, Enum.GetName(typeof(StarTypes), starType));
		}
		
		starName["size"] = Enum.GetName(typeof(StarSizes), starSize);
		starName["type"] = Enum.GetName(typeof(StarTypes), starType);
		
		starGameObject.transform.parent = parent.transform;
        InitStar(starName, Enum.GetName(typeof(StarTypes), starType), starGameObject, starSize);
	}

	private void InitStar(JSONNode starName, string starType, GameObject star, StarSizes starSize)
	{
		// The prefab must carry a Star component. Only objects passed here join galaxy and get a
		// label.
		var s = star.GetComponent<Star>();
        s.init(this.galaxyManager, starType, Enum.GetName(typeof(StarSizes), starSize), starName);

		this.galaxy.Add(star);

        this.SetupStarLabel(starName, star);
	}

    // Determine which star size should be applied to star.
    private StarSizes GetStarSize(float starSizeRoll, StarTypes starType)
    {
        // A roll outside all three ranges stays Small. Ranges are checked Small, Medium, Large and
        // a later match overwrites, so on overlap the larger size wins.
        StarSizes starSize = StarSizes.Small;

        if (starSizeRoll >= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["SmallMin"].AsFloat
            && starSizeRoll <= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["SmallMax"].AsFloat)
        {
            starSize = StarSizes.Small;
        }

        if (starSizeRoll >= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["MediumMin"].AsFloat
            && starSizeRoll <= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["MediumMax"].AsFloat)
        {
            starSize = StarSizes.Medium;
        }

        if (starSizeRoll >= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["LargeMin"].AsFloat
            && starSizeRoll <= this.starGenRuleset["Class"][Enum.GetName(typeof(StarTypes), starType)]["LargeMax"].AsFloat)
        {
            starSize = StarSizes.Large;
        }

        return starSize;
    }

	// Checks what the anomalie level is set at then responds accordingly.
	private void CheckAnomalieLevel(ref bool reroll, ref float starTypeRoll)
	{
		switch (this.galaxyAnomalies)
		{
		case Anomalies.Few:
			// The replacement roll is not checked again, so it may itself exceed 85.
			if (starTypeRoll > 85)
			{
				if (reroll)
				{
					reroll = true;
				}
				else
				{
					reroll = false;
					// An anomalous roll is rolled once more, which makes anomalies rarer.
					starTypeRoll = Random.Range(1f, 100f);
				}
			}
			break;

        case Anomalies.Average:
            break; //No modification is done to this, we as to respect its preset level

		case Anomalies.Many:
			// Rolls below 98 gain 2, e.g. 90 becomes 92, shifting types toward the top of the
			// range; since rolls at 98 and above are left alone, no roll exceeds 100.
			if (starTypeRoll < 98)
			{
				starTypeRoll = starTypeRoll + 2;
			}
			break;
		}
	}

	private void SetupStarLabel(JSONNode starName, GameObject star)
	{
		// The label sits LabelOffsetY below the centre of the star's collider, so the prefab needs
		// a collider.
		Vector3 labelPos = new Vector3(star.collider.bounds.center.x, star.collider.bounds.center.y - this.LabelOffsetY, star.collider.bounds.center.z);
        var labelGameObject = (GameObject)GameObject.Instantiate(this.LabelGameObject, labelPos, Quaternion.identity);
		
		// GalaxyViewLabel copies SystemName into its TextMesh in Start, which runs after this
		// assignment.
		labelGameObject.AddComponent<GalaxyViewLabel>().SystemName = starName["System Name"].Value;
		labelGameObject.transform.parent = star.transform;
		labelGameObject.transform.Rotate(new Vector3(-90, 0, 0));
		
		// LabelControl.Instance must already have been set by its Awake.
		LabelControl.Instance.GalaxyLabels.Add(labelGameObject);
	}

	private JSONNode GetSystemName()
	{
		// The request passes null as its argument.
		return this.galaxyManager.RequestStarSystemName(null);
	}

    private void GenerateNebulaes()
    {
        float searchRadius = 3f;
		string[] nebulaeColor = new string[] { "blue", "green", "purple", "red", "teal" };

        string[] nebulaeSize = new string[] { "small", "medium", "large", "huge" };
        int maximumNebulae = 0;

        for (int i = 0; i < galaxy.Count; i++)
        {
            // First pass: each star whose type string contains "NeutronStar" gets a nebula within
            // 3 units of it, unless another nebula is within 20.
            if (galaxy[i].GetComponent<Star>().GetStarType().Contains("NeutronStar") && CanSpawnNebulae(galaxy[i].transform.position, 20f))
            {
                int nebulaeRandom = Random.Range(0, nebulaeColor.Length);
                int nebulaeSizeRandom = Random.Range(0, nebulaeSize.Length);
                Vector3 pos = galaxy[i].transform.position;
                Vector2 posModifier = Random.insideUnitCircle * searchRadius;

                pos = pos + new Vector3(posModifier.x, 0, posModifier.y);

                // The object name "Nebula_<colour>_<size>" is parsed back in FlagNebulaes; the
                // colour also serves as the cache key.
                var nebula = InstantiateObject("Nebula_" + nebulaeColor[nebulaeRandom] + "_" + nebulaeSize[nebulaeSizeRandom], pos, nebulaeColor[nebulaeRandom]);
                nebula.transform.parent = parent.transform;

                galaxy_special.Add(nebula);
                maximumNebulae++;
            }
        }
        // Attempts scale with the radius squared, and each succeeds with chance 1 in 101, since
        // Range(0, 101) yields 0 to 100; radius 50 gives 2500 attempts, about 25 candidates before
        // the spacing check.
        int spawnAttempts = (int)(galaxyRadius * galaxyRadius);
        for (int i = 0; i < spawnAttempts; i++)
        {
            if (Random.Range(0, 101) == 1)
            {
                float R = Random.Range(0, this.galaxyRadius);
                float rotationDegree = Random.Range(0, 360);

                // An empty galaxy would throw here.
                Vector3 pos = galaxy[Random.Range(0, galaxy.Count)].transform.position;
                Vector2 posModifier = Random.insideUnitCircle * searchRadius;

                pos = pos + new Vector3(posModifier.x, 0, posModifier.y);

                if (CanSpawnNebulae(pos, 20f))
                {
                    int nebulaeRandom = Random.Range(0, nebulaeColor.Length);
                    int nebulaeSizeRandom = Random.Range(0, nebulaeSize.Length);

                    var nebula = InstantiateObject("Nebula_" + nebulaeColor[nebulaeRandom] + "_" + nebulaeSize[nebulaeSizeRandom], pos, nebulaeColor[nebulaeRandom]);
                    nebula.transform.parent = parent.transform;

                    galaxy_special.Add(nebula);
                }
            }
        }
    }

    /// <summary>
    /// Checks to see if a nebulae can be spawned with a specified threshold
    /// </summary>
    /// <param name="position">The position of the gameobject parent.</param>
    /// <param name="distanceThreshold">The threshold value to abide by.</param>
    /// <returns>If true then it's safe to spawn a nebulae or vice versa if false</returns>
    private bool CanSpawnNebulae(Vector3 position, float distanceThreshold)
    {
        //indicate us the max, that goes against any positive float
        float closestValue = float.PositiveInfinity;
        //look for all gameobjects that are tagged as a nebulae only, then compare them against the one 
        //which is going to be spawned, if the closest one is further away than the threshold,
        //we know we can spawn a nebulae safely, otherwise we do not spawn one
        for (int i = 0; i < galaxy_special.Count; i++)
        {
            // Only objects tagged "Nebulae" count; black holes in the same list are ignored. With
            // no nebulae, closestValue stays infinite and the result is true.
            if (galaxy_special[i].tag == "Nebulae")
            {
                float dist = Vector3.Distance(galaxy_special[i].transform.position, position);

                if (dist < closestValue)
                {
                    closestValue = dist;
                }
            }
        }

		//spawning nebulae is safe
		if (closestValue > distanceThreshold)
			return true;

		//not safe to spawn a nebulae
		else if (closestValue < distanceThreshold)
			return false;
		// Reached only when the closest nebula is exactly at the threshold.
		return false;
    }

	public GameObject InstantiateObject(string path, Vector3 position, string cacheKey) 
	{
		// A hit on cacheKey ignores path; on a miss the prefab is loaded from Resources at path.
		if (CachedPrefabs.ContainsKey(cacheKey))
		{
			return (GameObject)GameObject.Instantiate(CachedPrefabs[cacheKey], position, Quaternion.identity);
		}
		return (GameObject)GameObject.Instantiate(Resources.Load(path), position, Quaternion.identity);
	}

	private void FlagNebulaes()
	{
		foreach (var go in galaxy_special)
		{
			if (go.tag == "Nebulae")
			{
				// Unity appends "(Clone)" to instantiated names. For "Nebula_blue_small(Clone)"
				// the parts are Nebula, blue, small(Clone): neb becomes "Blue", size "small" and
				// the radius 0.5, and stars closer than 1 unit are flagged "Nebula_Blue".
				var spl = go.name.Split('_');

				var neb = spl[1][0].ToString().ToUpper() + spl[1].Substring(1);

				var size = spl[2].Replace("(Clone)", string.Empty);
				float searchRadius = 0;
				// A size not listed leaves the radius at 0, so that nebula flags no star.
				switch (size)
				{
					case "small":
						searchRadius = .5f;
						break;
					case "medium":
						searchRadius = 1f;
						break;
					case "large":
						searchRadius = 1.5f;
						break;
					case "huge":
						searchRadius = 2f;
						break;
				}

			foreach (var ostar in galaxy)
			{
				// Distance is measured on the XZ plane only. A star near several nebulae is
				// flagged once for each of them.
				if (Vector2.Distance(new Vector2(go.transform.position.x, go.transform.position.z), new Vector2(ostar.transform.position.x, ostar.transform.position.z))
					< searchRadius*2)
					{
						galaxyManager.FlagNebulae(ostar.GetComponent<Star>().GetStarName(), spl[0] + "_" + neb);
					}	
			}

			}
		}
	}
}
