using Assets.Scripts.Level.Enums.SystemEnums;

namespace Assets.Scripts.Level.ObjectAttributes.ShipObjectAttributes
{
    /// <summary>
    /// Beam weapon component attributes
    /// </summary>
    public class BeamWeaponAttributes : BaseComponentAttributes
    {
        // What type of beam weapon is it
        public BeamWeaponsEnum BeamType;

        // Damage the beam weapon should do
        public int DamageMin;
        /// <summary>
        /// Range of damage one shot can do, loaded from the Beam JSON.
        /// </summary>
        public int DamageMax;
    }
}
