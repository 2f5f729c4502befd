/*
 * Configures a system-view star's orbit and the type, size and modifier shown for it, and reacts
 * to mouse hover. Entering raises a static event with a title built from the current system name
 * and the modifier. Exiting raises a fade-out event. Both toggle the orbit of every planet listed
 * by InfoBoxControler, so an enter-exit pair returns each planet to its earlier state.
 */
using Assets.Scripts.Galaxy.Planets;
using Assets.Scripts.Managers;
using UnityEngine;

/// <summary>
/// Constructor for the star in system view
/// All customization for the star is done with this class
/// </summary>
namespace Assets.Scripts.Galaxy.Star
{
    public class SystemViewStar : MonoBehaviour
    {
        public string Type;
        public string Size;
        public string SystemModifier;

        public delegate void CustomInfoBox(string title, string size, string type);
        public static event CustomInfoBox InfoBox;

        public delegate void FadeOutInfoBox();
        public static event FadeOutInfoBox FadeOut;

        public void Init(float orbitDistance, float angle, string type, string size, string systemModifier = "")
        {
            Type = type;
            Size = size;
            SystemModifier = systemModifier;
            SGT_SimpleOrbit sgtSo = gameObject.GetComponent<SGT_SimpleOrbit>();
            // Same scale as the planets: distance * 100, so 50 gives a period of 5000.
            float orbitPeriod = orbitDistance / 1000f * 100000f;
            sgtSo.Orbit = true;
            sgtSo.OrbitDistance = orbitDistance;
            sgtSo.OrbitPeriod = orbitPeriod;
            sgtSo.OrbitAngle = angle;
        }

        private void OnMouseEnter()
        {
            InfoBox(GameManager.Instance.GetCurrentSystem() + " " + SystemModifier, Size, Type);
            foreach (var planet in InfoBoxControler.Instance.SystemPlanets)
            {
                planet.ToggleOrbit();
            }
        }

        private void OnMouseExit()
        {
            FadeOut();
            foreach (var planet in InfoBoxControler.Instance.SystemPlanets)
            {
                planet.ToggleOrbit();
            }
        }
    }
}
