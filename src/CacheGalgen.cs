using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// This is currently the cache for all classes containing information that is needed
/// throughout the entire game process.
/// </summary>
public class CacheGalgen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start. A later instance replaces it.
    /// </summary>
    public static CacheGalgen Instance;

    /// <summary>
    /// All Prefabs galgen knows
    /// </summary>
    public Dictionary<string, GameObject> CachedResources = new Dictionary<string, GameObject>(); 

    /// <summary>
    /// GalaxyRuleset contains .galgen file information
    /// </summary>
    public GalaxyRuleset GalRuleset;
    /// <summary>
    /// The galaxy size and shape that GalRuleset was read for, as "Size Shape".
    /// </summary>
    public string GalaxySettings;
    public JSONNode StarGenRuleset;

    // Use this for initialization
    void Start()
    {
        // Lives across scene loads so the rules set in one scene are still there in the next.
        DontDestroyOnLoad(gameObject);
    }

    void Awake()
    {
        Instance = this;
    }
}
