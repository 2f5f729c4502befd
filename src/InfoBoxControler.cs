using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Galaxy.Planets;
using Assets.Scripts.Galaxy.Star;
using UnityEngine;
using Vectrosity;

/// <summary>
/// This is the main infobox controler for ths system
/// It disabels and enables the default infobox for the star and holds the InitInfoBox for its setup
/// </summary>
public class InfoBoxControler : MonoBehaviour {

    public GameObject InfoBox;

    //do not touch in editor
    public float FadeSpeed;
    private float Opacity;
    private string _systemName;
    
    //quick access class
    public static InfoBoxControler Instance;

    // passed from the template
    #region Variables

    //List of all the planets of the system, mapped to both the orbit VectorLine and the Name string
    public List<SystemViewPlanet> SystemPlanets = new List<SystemViewPlanet>();
    public Dictionary<SystemViewPlanet, VectorLine> PlanetsAndOrbits = new Dictionary<SystemViewPlanet, VectorLine>();
    public Dictionary<SystemViewPlanet, string> PlanetsAndLabels = new Dictionary<SystemViewPlanet, string>();

    #endregion

    private void Awake()
    {
        Instance = this;
        InfoBox = GameObject.Find("InfoBox");
    }

    // The events outlive the scene, so a destroyed controller must not stay subscribed.
    private void OnDestroy()
    {
        SystemViewPlanet.HoverPlanet -= OnHoverPlanet;
        SystemViewPlanet.HoverPlanetDone -= OnHoverPlanetDone;

        SystemViewStar.InfoBox -= CustomStarInfoBox;
        SystemViewStar.FadeOut -= FadeOutInfoBox;
    }

    //All of this is done when the system is loaded and the infobox should be available
    public void InitInfoBox(string name)
    {
        FadeSpeed = 0.3f;
        Opacity = 0.85f;
        _systemName = name;

        InfoBox.SetActive(false);
        LoadNames();

        // These are static events, so every call to InitInfoBox adds another handler to each one;
        // OnDestroy removes this controller's handlers.
        SystemViewPlanet.HoverPlanet += OnHoverPlanet;
        SystemViewPlanet.HoverPlanetDone += OnHoverPlanetDone;

        SystemViewStar.InfoBox += CustomStarInfoBox;
        SystemViewStar.FadeOut += FadeOutInfoBox;

        SetOrbitColor();
    }

    //Load in the planet names into the list and dictionary
    //Load saved system state if one exists previously
    private void LoadNames()
    {
        try
        {
            foreach (var go in GameObject.FindGameObjectsWithTag("Planet"))
            {
                SystemPlanets.Add(go.GetComponent<SystemViewPlanet>());
                PlanetsAndOrbits.Add(go.GetComponent<SystemViewPlanet>(), go.GetComponent<SystemViewPlanet>().ThisVectorLine);
            }

            // Labels are numbered from 1 in the order FindGameObjectsWithTag returns the planets,
            // so the first planet gets "Prime" and the rest get Roman numerals.
            for (int i = 1; i <= SystemPlanets.Count; i++)
            {
                PlanetsAndLabels.Add(SystemPlanets[i - 1], _systemName + " " + ToRomanNumeral(i));
            }
        }
        catch (Exception)
        {
            Debug.Log("This should get looked at!");
        }

        // Without saved system data the orbit angles set by the system setup are kept as they are.
        if (GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper.SystemsData == null) return;

        var systems = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper.SystemsData;

        string currentSystemName = GameObject.Find("SystemName").GetComponent<UILabel>().text;

        // Saved states are keyed by the text of the on-screen system name label, so that label
        // must already hold the current system's name when this runs.
        var systemInfo = systems.SystemInfos.FirstOrDefault(x => x.Key == currentSystemName).Value;
        if (systemInfo == null) return;
        foreach (var planet in systemInfo.PlanetsAndPositions)
        {
            // Saved positions are keyed by planet label, for example "Sol II", so they only match
            // if the labels are built the same way as when the state was saved.
            if (InfoBoxControler.Instance.PlanetsAndLabels.ContainsValue(planet.Key))
                InfoBoxControler.Instance.PlanetsAndLabels.First(x => x.Value == planet.Key).Key.gameObject.GetComponent<SGT_SimpleOrbit>().OrbitAngle = planet.Value;
        }
    }
    

    //Sets all of the orbit lines to be the same color
    private void SetOrbitColor()
    {
        foreach (var planet in PlanetsAndOrbits)
        {
            planet.Value.SetColor(new Color(0.15f, 0.2f, 0.35f, 0.5f));
        }
    }

    //On exit, move back to default position
    private void OnHoverPlanetDone(SystemViewPlanet go)
    {
        // Hovering and leaving a planet each toggle every orbit, so the first toggle pauses the
        // orbits and the second resumes them. Enter and exit must stay paired.
        if (SystemPlanets.Contains(go))
        {
            foreach (var planet in SystemPlanets)
            {
                planet.ToggleOrbit();
            }
            // HideWhenFaded deactivates the box when the fade finishes. OnHoverPlanet reactivates
            // the box and clears this callback, so a fade-in that interrupts the fade-out keeps the
            // box.
            InfoBox.GetComponent<TweenAlpha>().onFinished = HideWhenFaded;
            TweenAlpha.Begin(InfoBox, FadeSpeed, 0f);
        }
    }

    /// <summary>
    /// This clears itself after one run, so a later fade-in does not deactivate the box.
    /// </summary>
    private void HideWhenFaded(UITweener tweener)
    {
        InfoBox.SetActive(false);
        InfoBox.GetComponent<TweenAlpha>().onFinished = null;
    }

    //show the planet info box on hover
    private void OnHoverPlanet(SystemViewPlanet go)
    {
        if (SystemPlanets.Contains(go))
        {
            foreach (var planet in SystemPlanets)
            {
                planet.ToggleOrbit();
            }
            InfoBox.SetActive(true);
            InfoBox.GetComponent<TweenAlpha>().onFinished = null;
            TweenAlpha.Begin(InfoBox, FadeSpeed, Opacity);

            // Clearing the labels stops fields from the last planet or star staying visible on gas
            // giants, which set only the type and special labels.
            ClearInfoBox();

            InfoBox.FindChild("PlanetName").GetComponent<UILabel>().text = PlanetsAndLabels[go];

            string typeSizeText = string.Empty;
            string populationText = string.Empty;
            string resourceText = string.Empty;
            string specialText = string.Empty;

            // Gas giants have no richness, population or gravity in their data, so those labels
            // stay empty for them.
            if (!go.PType.Contains("GasGiant"))
            {
                typeSizeText = (go.PSize + ", " + go.PType); //Medium, Tectonic
                populationText = string.Format("{0} Max Pop", go.MaxPop); //8 Max Pop
                resourceText = string.Format("{0}, {1}", go.Abundance, go.Gravity); //Rich, Earth-Like
                specialText = go.Special;
            }
            else
            {
                typeSizeText = "Gas Giant"; //Gas Giant
                specialText = go.Special;
            }

            InfoBox.FindChild("TypeSizeLabel").GetComponent<UILabel>().text = typeSizeText;
            InfoBox.FindChild("ResourceLabel").GetComponent<UILabel>().text = resourceText;
            InfoBox.FindChild("PopulationLabel").GetComponent<UILabel>().text = populationText;
            InfoBox.FindChild("SpecialLabel").GetComponent<UILabel>().text = specialText;
        }
    }

    //info box for the star
    private void CustomStarInfoBox(string title, string size, string type)
    {
        if (InfoBox == null) return;

        InfoBox.SetActive(true);

        InfoBox.GetComponent<TweenAlpha>().onFinished = null;
        TweenAlpha.Begin(InfoBox, FadeSpeed, Opacity);
        ClearInfoBox();

        string typeText = string.Empty;

        // Neutron stars and white dwarfs show only the type and leave out the size.
        if (type.Contains("NeutronStar"))
        {
            type = "Neutron Star";
            InfoBox.FindChild("PlanetName").GetComponent<UILabel>().text = title;
            InfoBox.FindChild("TypeSizeLabel").GetComponent<UILabel>().text = type;
        }
        else if (type.Contains("WhiteDwarf"))
        {
            type = "White Dwarf";
            InfoBox.FindChild("PlanetName").GetComponent<UILabel>().text = title;
            InfoBox.FindChild("TypeSizeLabel").GetComponent<UILabel>().text = type;
        }
        else
        {
            InfoBox.FindChild("PlanetName").GetComponent<UILabel>().text = title;
            InfoBox.FindChild("TypeSizeLabel").GetComponent<UILabel>().text = size + ", " + type + " Type";    
        }
        
    }

    //fade out the star info box on hover exit
    private void FadeOutInfoBox()
    {
        if (InfoBox == null) return;
        InfoBox.GetComponent<TweenAlpha>().onFinished = HideWhenFaded;
        TweenAlpha.Begin(InfoBox, FadeSpeed, 0f);
    }

    //clear the text for the next thing
    private void ClearInfoBox()
    {
        InfoBox.FindChild("PlanetName").GetComponent<UILabel>().text = string.Empty;
        InfoBox.FindChild("TypeSizeLabel").GetComponent<UILabel>().text = string.Empty;
        InfoBox.FindChild("PopulationLabel").GetComponent<UILabel>().text = string.Empty;
        InfoBox.FindChild("ResourceLabel").GetComponent<UILabel>().text = string.Empty;
        InfoBox.FindChild("SpecialLabel").GetComponent<UILabel>().text = string.Empty;
    }

    //exit the system
    private void Update()
    {
        // GetMouseButtonDown is true only on the frame the right button is pressed, so LoadGalaxy
        // is called once.
        if (Input.GetMouseButtonDown(1))
        {
            GUIManager.Instance.LoadGalaxy();
        }
    }

    //when we are exiting the current system and entering another
    public void ClearPlanetEntries()
    {
        PlanetsAndLabels.Clear();
        PlanetsAndOrbits.Clear();
        SystemPlanets.Clear();
    }


    /// <summary>
    /// This covers 1 to 10, with 1 shown as "Prime". Any other number returns null and the label
    /// ends in a space.
    /// </summary>
    public string ToRomanNumeral(int number)
    {
        if (number == 1)
        {
            return "Prime";
        }
        if (number == 2)
        {
            return "II";
        }
        if (number == 3)
        {
            return "III";
        }
        if (number == 4)
        {
            return "IV";
        }
        if (number == 5)
        {
            return "V";
        }
        if (number == 6)
        {
            return "VI";
        }
        if (number == 7)
        {
            return "VII";
        }
        if (number == 8)
        {
            return "VIII";
        }
        if (number == 9)
        {
            return "IX";
        }
        if (number == 10)
        {
            return "X";
        }
        return null;
    }
}
