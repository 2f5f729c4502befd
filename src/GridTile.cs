/*
 * Holds one grid cell's state: its list index, Row and Column, neighbour indices, occupancy, and
 * the movement highlight data written by GridValidator. SpawnPlanetOnGrid marks a block of tiles
 * around this one as obstructed, sized by the planet's GridUsage.W, and places the planet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GridTile : MonoBehaviour {

    public delegate void DelegateNothing();
    public delegate void DelegateShipInfo(GameObject ShipObject);

    //This is index position, use it well my friend
    public int IndexTest;

    //Do we have the Object on this position
    public bool IsObstructed;

    public GameObject ShipOnGrid;

    public ShipDirection CurDirection;

    /// <summary>
    /// Filled by GridSpawner.SetNeighboors with indices into GridSpawner.GridTiles.
    /// </summary>
    public List<int> NeighboorsIndex = new List<int>();

    public int Row;
    public int Column;

    /// <summary>
    /// Turn cost to reach this tile, written by GridValidator and read by TacticalGUI when a move
    /// is committed.
    /// </summary>
    public float CostToGetTo;

    public bool IsValidGrid;

    public ShipDirection RelativeTo;

    private int _rotationCost = LORConstants.ROTATION_COST;

    public static event DelegateShipInfo GridShipHover;
    public static event DelegateNothing GridShipExitHover;
    public static event DelegateShipInfo GridShipPress;
    public static event DelegateNothing GridShipNoPress;

    /// <summary>
    /// World centre of the tile's rendered bounds, used for distances and for aiming ships.
    /// </summary>
    public Vector3 Center {
        get { return this.gameObject.renderer.bounds.center; }
    }
 
    public float SampleDistance() {
        
        // Needs GridSpawner.DestinationGrid to be set.
        return Vector3.Distance(this.Center, GridSpawner.DestinationGrid.Center);
    }

    public void SetShip(GameObject ship) {
        ShipOnGrid = ship;
        IsObstructed = true;
    }

    public void SpawnPlanetOnGrid(GameObject planet) {
        Grid2x2 gridUsage = planet.GetComponent<TacticalPlanet>().GridUsage;
        int width = GridSpawner.Instance.Width;

        // Offsets step by whole passes of Width in GridTiles. With width 10 and index 55, W 2
        // obstructs 55, 56, 45 and 46. W 3 also covers the next pass and centres the planet one
        // tile right. Any W other than 2, 3 or 4 obstructs nothing and leaves the planet where it
        // was spawned.
        if (gridUsage.W == 2) {
            ObstructArea(new int[] { 0, -width }, 2);
        } else if (gridUsage.W == 3) {
            ObstructArea(new int[] { 0, -width, width }, 3);
            planet.transform.position = GridSpawner.Instance.GridTiles[IndexTest + 1].Center;
        } else if (gridUsage.W == 4) {
            ObstructArea(new int[] { 0, -width, -2 * width, -3 * width }, 4);
            planet.transform.position = GridSpawner.Instance.GridTiles[IndexTest - width + 1].collider.bounds.max;
        }
    }

    //Marks the tiles of each given row offset, starting at this tile and going right
    private void ObstructArea(int[] rowOffsets, int columns) {
        foreach (int rowOffset in rowOffsets) {
            for (int column = 0; column < columns; column++) {
                GridSpawner.Instance.GridTiles[IndexTest + rowOffset + column].IsObstructed = true;
            }
        }
    }

    public void SetNeighboors(int[] indexes) {
        NeighboorsIndex = indexes.ToList();
    }

}
