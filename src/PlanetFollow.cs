using UnityEngine;

/// <summary>
/// This comp is attached to the text gameobject so that it is always facing the user (billboarding)
/// Properties show if the plannet is populated or not
/// </summary>
public class PlanetFollow : MonoBehaviour
{
    public GameObject PlanetF;
    public string PlanetName;
    public bool ShowStuff;

	void Start ()
	{
	    // This reads IsColonised, which SystemViewPlanet sets in Awake, so the planet's Awake must
	    // run before this Start.
	    if (PlanetF.GetComponent<Assets.Scripts.Galaxy.Planets.SystemViewPlanet>().IsColonised)
	    {
            gameObject.FindChild("Triangle").SetActive(true);
            // The label moves further right on colonised planets to make room for the triangle
            // marker.
            transform.FindChild("Text").transform.position += new Vector3(1.3f, 0.1f, 0);
	    }
        else
        {
            gameObject.FindChild("Triangle").SetActive(false);
            transform.FindChild("Text").transform.position += new Vector3(0.2f, 0.1f, 0);
        }
        gameObject.FindChild("Text").SetActive(false);
	}
	
	void Update ()
	{
        transform.position = new Vector3(PlanetF.transform.position.x, PlanetF.transform.position.y + 1, PlanetF.transform.position.z);
	    // This turns the label to match the camera's rotation so the text faces the viewer.
	    transform.LookAt(transform.position + Camera.main.transform.rotation * -Vector3.back, Camera.main.transform.rotation * Vector3.up);
	}

    public void Show()
    {
        gameObject.FindChild("Text").SetActive(true);
    }

    public void Hide()
    {
        gameObject.FindChild("Text").SetActive(false);
    }
}
