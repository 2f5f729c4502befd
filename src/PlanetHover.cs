using UnityEngine;

/// <summary>
/// Displays string relative data in the attache UIMenu
/// </summary>
public class PlanetHover : MonoBehaviour
{
    public GameObject Planet;
    public string PlanetName;
    // Use this for initialization
    void Start () {
        // PlanetName must be assigned before Start, because it is read only once here.
        GetComponentInChildren<UILabel>().text = PlanetName;
	}	
}
