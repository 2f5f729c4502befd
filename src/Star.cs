using Assets.Scripts.Galaxy;
using Assets.Scripts.Managers;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// This is the class attached to all of the star objects on the galaxy world map.
/// Has basic info that the galaxy manager loaded on SetAllStars
/// Has a onMouseDown so that it loads the system view with all the correct data to show the system
/// </summary>
public class Star : MonoBehaviour
{
    private JSONNode _name;
    private string _type;
    private string _size;
    private JSONNode _starSystem;
    private GalaxyManager _galaxyManager;

    //our way of caching the class
    public void init(GalaxyManager manager, string type, string size, JSONNode name)
    {
        _galaxyManager = manager;
        _type = type;
        _size = size;
        _name = name;
        GetStarSystem();
    }

    //each star has its system name, get the orbits and data for showing infobox and level switching
    private void GetStarSystem()
    {
        // "System Name" is a key in the star's JSON node. The system is looked up once, when init
        // runs.
        _starSystem = _galaxyManager.GetStarSystemByNameAndType(_name["System Name"], _type, _size);
    }

    //So that the system view can load the NEW system rather than the old one if the user is not inside the old one
    public string GetStarName()
    {
        return _name["System Name"];
    }

    /// <summary>
    /// The star type string, such as "G" or "NeutronStar3".
    /// </summary>
    public string GetStarType()
    {
        return _type;
    }

    private void OnMouseDown()
    {
        // The current system name is stored before LoadSystem so the loaded view can read it.
        GameManager.Instance.CurentSystemName = _name["System Name"].Value;
        GameManager.Instance.LoadSystem(_name["System Name"], _name);
    }
}
