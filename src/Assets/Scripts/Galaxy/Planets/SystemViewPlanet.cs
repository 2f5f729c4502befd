/*
 * Holds the display data for one planet in the system view and reports mouse hover over it. Awake
 * sizes the collider, rolls colonisation and a marker colour, and caches the orbit component.
 * After that, init sets the orbit and SetInfo fills the planet's fields from the star-system JSON.
 * Hover enter and exit are raised as static events carrying the planet, and ToggleOrbit lets
 * listeners pause and resume its orbit.
 */
using System;
using BaseClasses;
using Assets.Scripts.Managers;
using UnityEngine;
using Vectrosity;

/// <summary>
/// This little baby is attached to every planet in the system view. Give it a class :D
/// </summary>
namespace Assets.Scripts.Galaxy.Planets
{
    public class SystemViewPlanet : MonoBehaviour
    {
        private BasePlanet _planet;
        public bool IsColonised;
        public Color TriangleColor;
        public string PType;
        public string PSize;
        public string Abundance;
        public int Pop;
        public int MaxPop;
        public string Name;
        public string Gravity;
        public string PName;
        public string Special;
        public SGT_SimpleOrbit SgtSo;
        public VectorLine ThisVectorLine;

        #region Hover Event Delegates
        public delegate void HoverOverDelegate(SystemViewPlanet go);
        public static event HoverOverDelegate HoverPlanet;

        public delegate void HoverDoneDelegate(SystemViewPlanet go);
        public static event HoverDoneDelegate HoverPlanetDone;
        #endregion
        #region Functions

        private void Awake()
        {
            _planet = new BasePlanet();
            var sphereColider = GetComponent<SphereCollider>();
            // The collider takes the planet's surface radius so hover events match the visible
            // sphere.
            sphereColider.radius = GetComponent<SGT_Planet>().SurfaceRadius;
            // The int overload excludes 100, giving 0 to 99, so values 0 to 49 colonise: a 50 in
            // 100 chance.
            int chance = UnityEngine.Random.Range(0, 100);
            IsColonised = chance < 50;
            TriangleColor = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
            // Cached here, so init and ToggleOrbit must run after Awake.
            SgtSo = gameObject.GetComponent<SGT_SimpleOrbit>();
        }

        public void init(float orbitDistance, float angle)
        {
            // distance / 1000 * 100000 is distance * 100, so an orbit at 30 gets a period of 3000.
            float orbitPeriod = orbitDistance / 1000f * 100000f;
            SgtSo.Orbit = true;
            SgtSo.OrbitAngle = angle;
            SgtSo.OrbitDistance = orbitDistance;
            SgtSo.OrbitPeriod = orbitPeriod;
        }

        public void SetInfo(string sName, string orbit, string type, string size, SimpleJSON.JSONNode starSystems)
        {
            PType = type;
            PSize = size;
            // Fields are reset first so a gas giant, which skips the block below, keeps empty text
            // and zero population instead of older values.
            Abundance = string.Empty;
            Pop = 0;
            MaxPop = 0;
            Gravity = string.Empty;
            Special = string.Empty;
            if (!type.Contains("GasGiant"))
            {
                Abundance = starSystems[sName]["Planets"][orbit]["Richness"];
                print(Abundance);
                // Joined-up richness names get a space for display; other values pass through
                // unchanged.
                if (Abundance == "UltraPoor")
                {
                    Abundance = "Ultra Poor";
                }
                if(Abundance == "UltraRich")
                {
                    Abundance = "Ultra Rich";
                }
                Pop = starSystems[sName]["Planets"][orbit]["Population"].AsInt;
                MaxPop = starSystems[sName]["Planets"][orbit]["MaxPopulation"].AsInt;
                Gravity = starSystems[sName]["Planets"][orbit]["Gravity"];
            }
            Special = starSystems[sName]["Planets"][orbit]["Special"];
        }

        // Used to toggle a single planet orbit
        public void ToggleOrbit()
        {
            SgtSo.Orbit = !SgtSo.Orbit;
        }

        private void OnMouseEnter()
        {
            HoverPlanet(this);
        }

        private void OnMouseExit()
        {
            HoverPlanetDone(this);
        }
        #endregion
    }
}
