using System.Collections.Generic;
using Assets.Scripts.Level.Enums.SystemEnums;
using Assets.Scripts.Level.ObjectAttributes;
using Assets.Scripts.Level.ObjectAttributes.ShipObjectAttributes;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;
using SimpleJSON;
using UnityEngine;

namespace Assets.Scripts.Level.SpawnObjectFactories.AttributeFactories
{
    public class SOComponentsFactory
    {
        private JSONNode _beamJsonNode;

        public List<BeamWeaponAttributes> BWAttributes { get; private set; }

        /// <summary>
        /// Loads and parses Resources/Beam once per factory; a missing asset throws here.
        /// </summary>
        public SOComponentsFactory()
        {
            var beamJsonTextAsset = Resources.Load<TextAsset>("Beam");
            _beamJsonNode = JSONNode.Parse(beamJsonTextAsset.text);
        }

        /// <summary>
        /// Only BeamWeapon components get attributes, attached to the ship and counted in its used
        /// space; any other kind in the array is ignored. The list is created lazily, so a ship
        /// with no beams keeps a null list.
        /// </summary>
        public void AttachComponentAttributes(ShipAttributes shipAttributes, params ISpawnObjectComponent[] socArray)
        {
            foreach (var soc in socArray)
            {
                if (soc is BeamWeapon)
                {
                    if (shipAttributes.BeamWeaponsList == null)
                    {
                        shipAttributes.BeamWeaponsList = new List<BeamWeaponAttributes>();
                    }
                    var bwa = shipAttributes.gameObject.AddComponent<BeamWeaponAttributes>();
                    CalculateBeamWeaponAttributes(ref bwa, (soc as BeamWeapon).BeamType);
                    shipAttributes.UsedSpace += bwa.Size;

                    //add the weapon to the list on the ship
                    shipAttributes.BeamWeaponsList.Add(bwa);
                }
            }
        }

        private void CalculateBeamWeaponAttributes(ref BeamWeaponAttributes bwa, BeamWeaponsEnum beamType)
        {
            bwa.BeamType = beamType;
            // Looks up BeamType, then the enum name, then each field; a missing key reads as 0
            // through SimpleJSON's AsInt.
            bwa.Size = _beamJsonNode["BeamType"][beamType.ToString()]["Size"].AsInt;
            bwa.DamageMin = _beamJsonNode["BeamType"][beamType.ToString()]["DamageMin"].AsInt;
            bwa.DamageMax = _beamJsonNode["BeamType"][beamType.ToString()]["DamageMax"].AsInt;
        }
    }
}
