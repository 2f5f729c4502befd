/*
 * Populates the tactical map at scene start. It builds a SpawnObjectStore bound to the grid
 * spawner, then hands it one planet, a player space station and rows of ships for both sides, each
 * at a fixed grid column and row. Every ship gets the same frigate class, Duranium armor, fusion
 * drive, electronic computer, iridium fuel cell, class 2 shield and one disruptor beam; only the
 * model prefab, side, position and facing differ.
 */
using System;
using Assets.Scripts.Level;
using Assets.Scripts.Level.Enums;
using Assets.Scripts.Level.Enums.SystemEnums;
using Assets.Scripts.Level.SpawnObjects;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;
using SimpleJSON;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Spawns objects on the tacticl map
/// </summary>
public class ObjectSpawner : MonoBehaviour
{

    /// <summary>
    /// Supplies the grid size read in Start and is handed to the store, which performs the actual
    /// spawning.
    /// </summary>
    public GridSpawner gridManager;

    /// <summary>
    /// Replaced in Start by a new store, so any value set in the Inspector does not survive.
    /// </summary>
    public SpawnObjectStore _tacticalStore;

    private float hexWidth;
    private float hexHeight;
    private int gridWidth;
    private int gridHeight;

	// Use this for initialization
	private void Start ()
	{
        hexWidth = gridManager.Width;
        hexHeight = gridManager.Height;
        gridWidth = gridManager.Width;
        gridHeight = gridManager.Height;

        _tacticalStore = new SpawnObjectStore(gridManager);

        // Candidate planet prefab names; index 0 picks the one spawned below.
        string[] planets = new string[]
                    {
                        "tactical_planet_gaia_medium", 
                        "tactical_planet_ocean_medium", 
                        "tactical_planet_radiated_medium", 
                        "tactical_planet_swamp_medium", 
                        "tactical_planet_toxic_medium", 
                    };

        var planet = new Planet(15, 6, planets[0], SideEnum.Player);
        _tacticalStore.SpawnObject(planet);

        // Twelve frigates on row 20 at columns 3, 5 through 25, every other column.
        int xpos = 3;

        for (int i = 0; i < 12; i++)
        {
            // Position comes first as column then row, like the planet above; the trailing
            // BeamWeapon requests a Disruptor component for the ship.
            var hfFrigate = new Ship(
                xpos, 
                20, 
                "HF_Model", 
                SideEnum.Player, 
                ShipClassEnum.Frigate, 
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic, 
                FuelCellTypeEnum.Iridium, 
                ShieldEnum.Class2, 
                0, 
                ShipDirection.East, 
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(hfFrigate);
            // Advancing after the spawn means the first ship takes the starting column; the
            // twelfth gets 3 + 2 × 11 = 25.
            xpos += 2;
        }
        // Twenty-three ships on row 22 fill consecutive columns 3 through 25.
        int hsCruiserPos = 3;
        for (int i = 0; i < 23; i++)
        {
            // Only the HSC_Model prefab sets these apart from the row 20 ships; class and
            // equipment are identical.
            var hcloudCruiser = new Ship(
                hsCruiserPos,
                22,
                "HSC_Model",
                SideEnum.Player,
                ShipClassEnum.Frigate,
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic,
                FuelCellTypeEnum.Iridium,
                ShieldEnum.Class2,
                0,
                ShipDirection.East,
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(hcloudCruiser);
            // A step of 1 packs these into adjacent columns: the last is 3 + 22 = 25, the same
            // span as row 20.
            hsCruiserPos++;
        }
        // Three ships on row 18 at columns 10, 14 and 18.
        int cruiserPos = 10;
        for (int i = 0; i < 3; i++)
        {
            var hcCruiser = new Ship(
                cruiserPos,
                18,
                "HC_Model",
                SideEnum.Player,
                ShipClassEnum.Frigate,
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic,
                FuelCellTypeEnum.Iridium,
                ShieldEnum.Class2,
                0,
                ShipDirection.East,
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(hcCruiser);
            // A spacing of 4 from column 10 puts the third ship at 10 + 4 × 2 = 18.
            cruiserPos += 4;
        }

        // The station goes on the player side at column 12, row 14, between the planet on row 6
        // and the ships from row 18 on.
        var hsStation = new SpaceStation(12, 14, "HS_Model", SideEnum.Player);
        _tacticalStore.SpawnObject(hsStation);



        // Twelve enemy ships on row 60 at columns 5 through 27, two apart.
        int kfPos = 5;
        // Last ship on this row: 5 + 2 × 11 = 27.
        for (int i = 0; i < 12; i++)
        {
            var kfModel = new Ship(
                kfPos,
                60,
                "KF_Model",
                SideEnum.Enemy,
                ShipClassEnum.Frigate,
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic,
                FuelCellTypeEnum.Iridium,
                ShieldEnum.Class2,
                0,
                ShipDirection.West,
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(kfModel);
            kfPos += 2;
        }

        // Ten more on row 58 at columns 7 through 25, two apart.
        kfPos = 7;

        // kfPos is reused after being reset to 7; the tenth ship lands at 7 + 2 × 9 = 25.
        for (int i = 0; i < 10; i++)
        {
            var kfClouds = new Ship(
                kfPos,
                58,
                "KF_Model",
                SideEnum.Enemy,
                ShipClassEnum.Frigate,
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic,
                FuelCellTypeEnum.Iridium,
                ShieldEnum.Class2,
                0,
                ShipDirection.West,
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(kfClouds);
            kfPos += 2;
        }

        // Fourteen on row 62 at columns 3 through 29, two apart. All enemies face West toward the
        // player fleet.
        int kcCruiserPos = 3;
        // The widest enemy row: 3 + 2 × 13 = 29.
        for (int i = 0; i < 14; i++)
        {
            var kcCruiser = new Ship(
                kcCruiserPos,
                62,
                "KC_Model",
                SideEnum.Enemy,
                ShipClassEnum.Frigate,
                ArmorClassEnum.Duranium,
                DriveEnum.Fusion,
                ComputerEnum.Electronic,
                FuelCellTypeEnum.Iridium,
                ShieldEnum.Class2,
                0,
                ShipDirection.West,
                new BeamWeapon(BeamWeaponsEnum.Disruptor));
            _tacticalStore.SpawnObject(kcCruiser);
            kcCruiserPos += 2;
        }
    }
	
	// Update is called once per frame
	private void Update () {
	
	}
}
