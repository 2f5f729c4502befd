/*
 * Builds a ship in the scene from a Ship description. The constructor parses the ship, shield,
 * drive, armor, fuel cell, computer and experience JSON tables once, and every spawn reuses them.
 * A spawn first lets the base factory set the world position and prefab, then instantiates the
 * prefab and adds placement and attribute components. It then fills the attributes from table
 * lookups and formulas. The helpers all write into the shared sa field, and SetShipClassAttributes
 * must run before SetMandatorySystemStats because the later formulas read size, hits, space and
 * base speed.
 */
using System;
using Assets.Scripts.Level.ObjectAttributes;
using Assets.Scripts.Level.SpawnObjectFactories.AttributeFactories;
using Assets.Scripts.Level.SpawnObjects;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;
using SimpleJSON;
using UnityEngine;

namespace Assets.Scripts.Level.SpawnObjectFactories {
    public class ShipFactory : BaseSpawnObjectFactory {
        /// <summary>
        /// Replaced on every spawn, so the public helpers below act on the most recently spawned
        /// ship's attributes.
        /// </summary>
        public ShipAttributes sa;

        private SimpleJSON.JSONNode _shipsJsonNode;
        private SimpleJSON.JSONNode _armorClassJsonNode;
        private SimpleJSON.JSONNode _shieldClassJsonNode;
        private SimpleJSON.JSONNode _fuelCellTypeJsonNode;
        private SimpleJSON.JSONNode _driveJsonNode;
        private SimpleJSON.JSONNode _computerJsonNode;
        private SimpleJSON.JSONNode _experienceJsonNode;
        private SOComponentsFactory _socFactory;

        public ShipFactory() {
            // Resources.Load returns null for a missing asset, so reading .text here throws if any
            // table is absent.
            _shipsJsonNode = JSON.Parse( Resources.Load<TextAsset>( "Ships" ).text );
            _shieldClassJsonNode = JSON.Parse( Resources.Load<TextAsset>( "Shield" ).text );
            _driveJsonNode = JSON.Parse( Resources.Load<TextAsset>( "Drive" ).text );
            _armorClassJsonNode = JSON.Parse( Resources.Load<TextAsset>( "ArmorClass" ).text );
            _fuelCellTypeJsonNode = JSON.Parse( Resources.Load<TextAsset>( "FuelCellType" ).text );
            _computerJsonNode = JSON.Parse( Resources.Load<TextAsset>( "Computer" ).text );
            _experienceJsonNode = JSON.Parse( Resources.Load<TextAsset>( "Experience" ).text );
            _socFactory = new SOComponentsFactory();
        }

        public override void SpawnObjectInTheGrid( GridSpawner gm, BaseSpawnObject so ) {
            base.SpawnObjectInTheGrid( gm, so );
            // The small y offset lifts the ship just above the grid plane at its cell.
            var shipObject = (GameObject)UnityEngine.Object.Instantiate( _gameObject, new Vector3( _realWoldPos.x, _realWoldPos.y + .01f, _realWoldPos.z ), Quaternion.identity );
            var shipGridPlacement = shipObject.AddComponent<ShipGridPlacement>();
            // The cast yields null for a non-Ship, so this line expects only Ship objects, which
            // is what SpawnObjectStore sends.
            shipGridPlacement.ShipDir = (so as Ship).InitialDirection;
            sa = shipObject.AddComponent<ShipAttributes>();
            // Components attach first, so SetShipAttributes works out the speed from the space they use.
            _socFactory.AttachComponentAttributes( sa, so.SpawnObjectComponents );
            // The ref parameter aliases the sa field, so the helpers that use the field and this
            // method's writes hit the same component.
            SetShipAttributes( ref sa, so as Ship );
        }

        private void SetShipAttributes( ref ShipAttributes sa, Ship ship ) {
            sa.Side = ship.Side;
            sa.ShipClass = ship.ShipClass;
            sa.ComputerTechnology = ship.Computer;
            sa.DriveTechnology = ship.Drive;
            sa.FuelCellTypeTechnology = ship.FuelCellType;
            sa.ArmorClass = ship.ArmorClass;
            sa.ShieldTechnology = ship.Shield;
            sa.Experience = ship.Experience;

            // Each table is keyed by the enum member's name via ToString, so JSON keys must spell
            // the enum names exactly.
            var shipJsonNode = _shipsJsonNode["ShipType"][ship.ShipClass.ToString()];
            var shieldClass = _shieldClassJsonNode["ShieldType"][ship.Shield.ToString()]["ShieldClass"].AsInt;
            var armorBonus = _armorClassJsonNode["ArmorClass"][ship.ArmorClass.ToString()]["Bonus"].AsInt;
            var tacticalSpeed = _driveJsonNode["Drive"][ship.Drive.ToString()]["TacticalSpeedBonus"].AsInt;
            var driveTechLevel = _driveJsonNode["Drive"][ship.Drive.ToString()]["TechLevel"].AsInt;
            var targetBonus = _computerJsonNode["ComputerType"][ship.Computer.ToString()]["TargetBonus"].AsInt;

            // Runs first because the shield, armor, speed and self-destruct formulas read
            // SizeRanking, StructuralHits, TotalSpace and BaseSpeed set here.
            SetShipClassAttributes( shipJsonNode );
            SetExperienceLevelAndBonuses();
            SetMandatorySystemStats( shieldClass, armorBonus, tacticalSpeed, driveTechLevel, targetBonus );
        }

        public void SetShipClassAttributes( JSONNode jsonNode ) {
            sa.TotalSpace = jsonNode[ "Space" ].AsInt;
            sa.StructuralHits = jsonNode[ "StructuralHits" ].AsInt;
            sa.SizeRanking = jsonNode[ "SizeRanking" ].AsDouble;
            sa.DriveHits = jsonNode[ "DriveHits" ].AsInt;
            sa.ShieldHits = jsonNode[ "ShieldHits" ].AsInt;
            sa.ComputerHits = jsonNode[ "ComputerHits" ].AsInt;
            sa.Marines = jsonNode[ "Marines" ].AsInt;
            sa.BaseSpeed = jsonNode[ "BaseSpeed" ].AsInt;
        }

        public void SetMandatorySystemStats( int shieldClass, int armorBonus, int tacticalSpeed, int driveTechLevel, int targetBonus ) {
            CalculateMandatorySystemsHP();
            CalculateShieldFacingStrength( shieldClass );
            CalculateArmorFacingStrength( armorBonus );
            CalculateFullShipSpeed( tacticalSpeed );
            CalculateSelfDestructDamage( driveTechLevel );
        }

        private void CalculateMandatorySystemsHP() {
            // The armor enum's integer value multiplies each system's technology enum value, e.g.
            // drive value 3 with armor value 2 gives 6 HP.
            var armorClassJsonValue = (int)sa.ArmorClass;

            sa.FullComputerHP = (int)sa.ComputerTechnology * armorClassJsonValue;
            sa.FullDriveHP = (int)sa.DriveTechnology * armorClassJsonValue;
            sa.FullFuelCellTypeHP = (int)sa.FuelCellTypeTechnology * armorClassJsonValue;
            sa.FullShieldHP = (int)sa.ShieldTechnology * armorClassJsonValue;

            // Ships spawn undamaged, so each actual HP starts equal to its full value.
            sa.ActualComputerHP = sa.FullComputerHP;
            sa.ActualDriveHP = sa.FullDriveHP;
            sa.ActualFuelCellTypeHP = sa.FullFuelCellTypeHP;
            sa.ActualShieldHP = sa.FullShieldHP;
        }

        private void CalculateShieldFacingStrength( int shieldClass ) {
            // For example, SizeRanking 1.5 with shield class 2 gives 5 × 1.5 × 2 = 15.
            sa.ShieldFacingStrength = 5 * sa.SizeRanking * shieldClass;
        }

        private void CalculateArmorFacingStrength( int armorBonus ) {
            // For example, 12 structural hits with armor bonus 3 give 36 / 6 = 6.
            sa.ArmorFacingStrength = (sa.StructuralHits * armorBonus) / 6;
        }

        private void CalculateFullShipSpeed( int tacticalSpeed ) {
            if( sa.UsedSpace <= sa.TotalSpace ) {
                // Speed falls linearly with load to half of base when full, e.g. 30 of 60 space
                // used gives (1 − 0.25) × BaseSpeed.
                sa.FullShipSpeed = (1 - ((double)sa.UsedSpace / sa.TotalSpace) / 2) * sa.BaseSpeed;
            }
            else {
                // Overloaded ships skip the load penalty and move at base speed.
                sa.FullShipSpeed = sa.BaseSpeed;
            }
            sa.ActualShipSpeed = sa.FullShipSpeed;
        }

        private void CalculateSelfDestructDamage( int driveTechLevel ) {
            // For example, SizeRanking 2 with drive tech level 4 gives 24.
            sa.SelfDestructDamage = sa.SizeRanking * driveTechLevel * 3;
        }

        private void SetExperienceLevelAndBonuses() {
            // Bands are under 50 Recruit, 50–149 Regular, 150–499 Veteran, 500–999 Elite, 1000 and
            // up UltraElite, so 150 lands in Veteran and negatives in Recruit.
            if( sa.Experience < 50 ) {
                sa.ExperienceLevel = Enums.ExperienceEnum.Recruit;
            }
            else if( sa.Experience < 150 ) {
                sa.ExperienceLevel = Enums.ExperienceEnum.Regular;
            }
            else if( sa.Experience < 500 ) {
                sa.ExperienceLevel = Enums.ExperienceEnum.Veteran;
            }
            else if( sa.Experience < 1000 ) {
                sa.ExperienceLevel = Enums.ExperienceEnum.Elite;
            }
            else {
                sa.ExperienceLevel = Enums.ExperienceEnum.UltraElite;
            }

            // The level's enum name keys the table; the defence value is read from "DefenseBonus"
            // and boarding from "Boarding".
            sa.AttackBonus = _experienceJsonNode[ "Experience" ][ sa.ExperienceLevel.ToString() ][ "AttackBonus" ].AsInt;
            sa.DefenceBonus = _experienceJsonNode[ "Experience" ][ sa.ExperienceLevel.ToString() ][ "DefenseBonus" ].AsInt;
            sa.BoardingBonus = _experienceJsonNode[ "Experience" ][ sa.ExperienceLevel.ToString() ][ "Boarding" ].AsInt;
        }
    }
}
