/*
 * Works out which tiles a ship can reach this turn and picks a destination for a
 * computer-controlled ship. ValidateMovableTiles prices every tile as grid distance plus turn
 * cost. Each unobstructed tile within ActualShipSpeed is flagged, priced and added to
 * GridSpawner.ValidTiles, and is highlighted only for the player. CalculateOptimal then searches
 * those tiles for one about 18 grid units from the other ship and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Level.ObjectAttributes;
using System;
using System.Linq;

public class GridValidator : MonoBehaviour {


    public static GridValidator Instance;

    public ShipDirection CurDirection;

    private int _rotationCost;
    private int _lastIndex;
    private int Width;
    private int _listCount;

    void Awake() {
        Instance = this;
        _rotationCost = LORConstants.ROTATION_COST;

    }

    void Start() {
        // Read in Start rather than Awake because GridSpawner builds its grid in its own Awake.
        Width = GridSpawner.Instance.Width;
        _listCount = GridSpawner.Instance.GridTiles.Count;
        // Tile 2591 must exist here, so the grid needs at least 2592 tiles.
        Debug.Log(GridSpawner.Instance.GridTiles[2591].Center);
    }

    public void ValidateMovableTiles(GameObject shipOnGrid, bool isPlayer) {

        ShipGridPlacement shipGridPlacement = shipOnGrid.GetComponent<ShipGridPlacement>();
        GridTile originTile = shipOnGrid.GetComponent<ShipGridPlacement>().OnTile;

        int gridCount = GridSpawner.Instance.GridTiles.Count;

        // Ship speed is the movement budget; TacticalGUI subtracts each committed move's cost from
        // it.
        float remainingMove = (float)shipOnGrid.GetComponent<ShipAttributes>().ActualShipSpeed;

        for (int i = 0; i < gridCount; i++) {

            GridTile destinationTile = GridSpawner.Instance.GridTiles[i];

            ShipDirection newDir = GridSpawner.Instance.GetNewDirection(originTile, destinationTile);

            // Turn cost from the ship's facing to this tile's direction; a tile in the direction
            // the ship already faces costs nothing extra.
            float rotationCost = GridSpawner.Instance.CalculateRotationCost(shipGridPlacement, destinationTile);

            
            if (newDir == ShipDirection.East || newDir == ShipDirection.North || newDir == ShipDirection.West || newDir == ShipDirection.South) {
                // Cardinal and diagonal targets are priced the same way. Example: 3 Rows and 4
                // Columns away costs 5 plus the turn cost.
                float distance = GridSpawner.Instance.GridDistance(originTile, destinationTile) + rotationCost;

                if (distance <= remainingMove) {
                    ValidateAroundGrid(null, destinationTile, isPlayer, distance);
                }

            } else {
                float distance = GridSpawner.Instance.GridDistance(originTile, destinationTile) + rotationCost;

                if (distance <= remainingMove) {
                    ValidateAroundGrid(null, destinationTile, isPlayer, distance);
                }
            }

            // Every tile records its direction from the origin, whether or not it is reachable.
            destinationTile.RelativeTo = newDir;

        }

    }

    public void ValidateAroundGrid(Grid2x2 shipSize, GridTile tile, bool isPlayer, float costToMove) {
        // Obstructed tiles are never marked. Only the player's ships change the material, so a
        // computer-controlled ship's search stays invisible.
        if (!tile.IsObstructed) {
            if (isPlayer) {
                tile.renderer.material = GridSpawner.Instance.ValidGridMaterial;
                
            }
            tile.CostToGetTo = costToMove;
            tile.IsValidGrid = true;
            GridSpawner.Instance.ValidTiles.Add(tile);

        }


    }

    /// <summary>
    /// Note that enemyTile is the player ship's tile and that destinationTile starts as the enemy's
    /// own tile.
    /// </summary>
    public GridTile CalculateOptimal(ShipGridPlacement enemyGridTile, ShipGridPlacement playerGridTile) {
        Dictionary<int, float> distanceToEnemy = new Dictionary<int, float>();
        distanceToEnemy.Clear();

        GridTile enemyTile = playerGridTile.OnTile;
        GridTile destinationTile = enemyGridTile.OnTile;

        bool isGood = false;

        int enemyWeaponDistance = 18;

        //Calculate Each on the valid Collider
        foreach (GridTile grid in GridSpawner.Instance.ValidTiles) {

            float distance = GridSpawner.Instance.GridDistance(grid, enemyTile);

            if (distanceToEnemy.ContainsKey(grid.IndexTest)) {
                Debug.Log("Ima kljuc");
            } else {
                distanceToEnemy.Add(grid.IndexTest, distance);
            }

            // Any valid tile 16 to 18 units from enemyTile qualifies; the last such tile in
            // ValidTiles wins.
            if (distance >= (enemyWeaponDistance - 2) && distance <= enemyWeaponDistance) {
                isGood = true;
                destinationTile = grid;
            }

        }

        //if there is no grid at that point, we find the closest on
        if (!isGood) {

            float minDistance = enemyWeaponDistance;

            // Fallback: seeds with the first dictionary entry, then keeps the entry whose distance
            // is closest to 18. With distances 12, 15 and 21, 15 wins, because the tie at 21 is
            // not strictly smaller.
            float firstElement = distanceToEnemy.Select(t => t.Value).FirstOrDefault();

            float definedDis = Math.Abs(firstElement - minDistance);

            foreach (KeyValuePair<int, float> kv in distanceToEnemy) {

                float temp = Math.Abs(kv.Value - minDistance);

                if (temp < definedDis) {
                    definedDis = temp;
                    destinationTile = GridSpawner.Instance.GridTiles[kv.Key];
                    isGood = true;
                }
            }

            // Reached when the seed entry itself was closest. It is taken here, and an empty
            // ValidTiles yields key 0, so GridTiles[0] is chosen.
            if (!isGood) {

                destinationTile = GridSpawner.Instance.GridTiles[distanceToEnemy.Select(t => t.Key).FirstOrDefault()];
                isGood = true;
            }


        }

        Debug.DrawLine(enemyGridTile.OnTile.Center, destinationTile.Center, Color.red, 100);
        // Empties the list without resetting IsValidGrid, CostToGetTo or the material, unlike
        // ClearValid.
        GridSpawner.Instance.ValidTiles.Clear();
        return destinationTile;

    }

    // Update is called once per frame
    void Update() {

    }
}
