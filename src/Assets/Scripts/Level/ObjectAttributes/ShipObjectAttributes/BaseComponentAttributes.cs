using UnityEngine;

namespace Assets.Scripts.Level.ObjectAttributes.ShipObjectAttributes
{
    /// <summary>
    /// Ship component aggregates
    /// </summary>
    public class BaseComponentAttributes : MonoBehaviour
    {
        /// <summary>
        /// Space the component takes on the ship, read from the Beam data for weapons.
        /// </summary>
        public int Size;
    }
}
