/*
 * At Start, loads every prefab under Resources "TacticalPlanets", picks AmmountOfPlanets prefab
 * indices at random (repeats possible) and places each planet at a random tile's upper bounds
 * corner. That tile then obstructs the planet's area. This needs GridSpawner's grid to be built
 * already.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlanetSpawner : MonoBehaviour {


    public List<GameObject> TacPlanets = new List<GameObject>();
    private List<int> _randomPicker = new List<int>();
    public int AmmountOfPlanets;

    private GridTile _spawningGrid;


    void Start() {
        TacPlanets = Resources.LoadAll<GameObject>("TacticalPlanets").ToList();
        _randomPicker = RandomIntList(0, TacPlanets.Count, AmmountOfPlanets);
        SpawnRandomPlanets(AmmountOfPlanets);
    }

    public List<int> RandomIntList(int min, int max, int ammount) {
        List<int> intList = new List<int>();

        for (int i = 0; i < ammount; i++) {
            // The integer Random.Range excludes max, so each value is a valid TacPlanets index.
            intList.Add(Random.Range(min, max));
        }
        return intList;
    }

    public void SpawnRandomPlanets(int ammount) {
        for (int i = 0; i < ammount; i++) {
            //Spawn Planets on the random positions 
            GameObject spawnedPlanetTemp = (GameObject)Instantiate(TacPlanets[_randomPicker[i]], GetSpawnPosition(), Quaternion.identity);
            // _spawningGrid was set by the GetSpawnPosition call in the line above, so it is the
            // tile this planet was placed on.
            _spawningGrid.SpawnPlanetOnGrid(spawnedPlanetTemp);

        }
    }

    public Vector3 GetSpawnPosition() {

        GridTile curGridTile = GridSpawner.Instance.GridTiles[Random.Range(512, 1200)];

        _spawningGrid = curGridTile;

        return curGridTile.collider.bounds.max;

    }

    // Update is called once per frame
    void Update() {

    }
}
