using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Level.Enums;
using Assets.Scripts.Level.Enums.SystemEnums;
using Assets.Scripts.Level.ObjectAttributes.ShipObjectAttributes;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;

namespace Assets.Scripts.Level.ObjectAttributes
{
    /// <summary>
    /// Aggregation of ship class attributes
    /// </summary>
    public class ShipAttributes : MonoBehaviour
    {
        //Design attribs
        public SideEnum Side;
        public int Initiative;
        public ShipClassEnum ShipClass;
        public ArmorClassEnum ArmorClass;
        public ComputerEnum ComputerTechnology;
        public DriveEnum DriveTechnology;
        public ShieldEnum ShieldTechnology;
        public FuelCellTypeEnum FuelCellTypeTechnology;
        public int TotalSpace;
        public int UsedSpace;
        public int StructuralHits;

        public int ComputerHits; // hit points for computer component of ship
        public int DriveHits; // hit points for drive component of ship
        public int ShieldHits; // hit points for shield component

        public int Marines; // num of marines on ship

        public double SizeRanking;
        public int BaseSpeed;

        public double ShieldFacingStrength; // facings for shields
        public double ArmorFacingStrength;  // facings for armor
        public double SelfDestructDamage;

        public double FullShipSpeed;
        public double ActualShipSpeed;

        public int FullShieldHP;
        public int ActualShieldHP;

        public int FullComputerHP;
        public int ActualComputerHP;

        public int FullDriveHP;
        public int ActualDriveHP;

        public int FullFuelCellTypeHP;
        public int ActualFuelCellTypeHP;

        public int Experience;
        public ExperienceEnum ExperienceLevel;
        public int AttackBonus; // extra attack chance like a to hit roll in d20, unique to ship.
        public int DefenceBonus; // extra defence like a saving throw attribute in d20, unique to ship.
        public int BoardingBonus; // extra boarding chance, unique to ship.

        public List<BeamWeaponAttributes> BeamWeaponsList;

        private void UpdateDriveFunctionality()
        {
            // Cast to double so the health ratio is not truncated by integer division. For
            // example, 3/4 HP gives 0.75 and full speed, while 2/4 gives half speed.
            var driveCurrentHealthPercent = ActualDriveHP / (double)FullDriveHP;

            if (driveCurrentHealthPercent >= 0.75)
            {
                ActualShipSpeed = FullShipSpeed;
            }
            else if (driveCurrentHealthPercent >= 0.50)
            {
                ActualShipSpeed = FullShipSpeed/2.0;
            }
            else if (driveCurrentHealthPercent > 0)
            {
                ActualShipSpeed = 0;
            }
            else if (driveCurrentHealthPercent == 0)
            {
                // Only an exact zero ratio destroys the ship; negative HP matches none of these
                // branches.
                Destroy(gameObject);
            }
        }

        private void UpdateExperienceBonuses()
        {
            
        }
    }

}
