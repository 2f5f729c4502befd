/*
 * Builds a Width by Height grid of tile objects in Awake and records each tile's list index, Row,
 * Column and neighbour indices. It also holds the shared selection and movement state. TacticalGUI
 * writes SelectedGrid, FirstTile, DestinationGrid and MovingShip. Update then turns MovingShip
 * toward DestinationGrid and, once it is aligned, CalculatePath walks SelectedGrid greedily
 * through neighbour tiles until it reaches the destination, hands the move to the ship and updates
 * which tiles are obstructed. GridValidator fills ValidTiles and ClearValid empties it. The
 * distance and direction helpers compare tiles by Row and Column, not by world position.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Level.ObjectAttributes;

public class GridSpawner : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; GridValidator, GridTile and PlanetSpawner reach the grid through it, so
    /// they need this Awake to have run first.
    /// </summary>
    public static GridSpawner Instance;

    public GameObject Square;

    /// <summary>
    /// Height is the number of passes of the outer spawn loop and Width the tiles per pass; both
    /// must be set before Awake, because SpawnGrid runs there.
    /// </summary>
    public int Height;
    public int Width;

    /// <summary>
    /// Tiles are added pass by pass, so a tile's position in this list equals its IndexTest and is
    /// what neighbour indices refer to.
    /// </summary>
    public List<GridTile> GridTiles = new List<GridTile>();
    /// <summary>
    /// Tiles GridValidator found reachable; ClearValid resets and empties it, and CalculateOptimal
    /// empties it without resetting the tiles.
    /// </summary>
    public List<GridTile> ValidTiles = new List<GridTile>();


    private Vector3 _currentSpawn;
    private Vector3 _startPos = new Vector3(0, 0);

    /// <summary>
    /// Measured from the Square prefab's renderer bounds in Awake and used as the spacing in
    /// CalcWorldCoord.
    /// </summary>
    private float _tileWidth;
    private float _tileHeight;

    private GridTile _lastPos;


    /// <summary>
    /// Set by TacticalGUI to the tile holding the ship being moved; CalculatePath frees it on
    /// arrival.
    /// </summary>
    public GridTile FirstTile;

    /// <summary>
    /// Null means no ship is selected. During a move, CalculatePath moves it one tile at a time
    /// toward DestinationGrid until they match.
    /// </summary>
    public static GridTile SelectedGrid;
    public static GridTile DestinationGrid;

    public Material ValidGridMaterial;
    public Material RegularMaterial;

    public GameObject ShipTest;
    /// <summary>
    /// While non-null, Update turns this ship toward DestinationGrid each frame.
    /// </summary>
    public GameObject MovingShip;

    private bool _gridShown;

    // Use this for initialization
    void Awake() {
        
        Instance = this;
        _gridShown = true;

        // Square must be loaded before its bounds are read below.
        Square = (GameObject)Resources.Load("Square");

        ShipTest = (GameObject)Resources.Load("HF_Model");

       
        _currentSpawn = _startPos;
        _tileWidth = Square.renderer.bounds.size.x;
        _tileHeight = Square.renderer.bounds.size.z;

      

        // Places two HF_Model instances at x 0 and x 2, slightly above the grid plane.
        Instantiate(ShipTest, new Vector3(0f, .1f), Quaternion.identity);

        Instantiate(ShipTest, new Vector3(2f, .1f), Quaternion.identity);

        // Runs last because CalcWorldCoord needs _tileWidth and _tileHeight.
        SpawnGrid();

    }
    /// <summary>
    /// With the origin from CalcInitPos, x grows with gridPos.x and z falls with gridPos.y. Example
    /// with 1 by 1 tiles: gridPos (2, 1) gives (2, 0, -1).
    /// </summary>
    public Vector3 CalcWorldCoord(Vector2 gridPos) {
        Vector3 stagPos = CalcInitPos();
        float posX = stagPos.x + (gridPos.x * _tileWidth);
        float posZ = (stagPos.z - (gridPos.y * _tileHeight));

        return new Vector3(posX, 0f, posZ);
    }
    /// <summary>
    /// Restores the regular material and zeroes IsValidGrid and CostToGetTo on every listed tile
    /// before emptying the list.
    /// </summary>
    public void ClearValid() {
        foreach (GridTile tile in ValidTiles) {
            tile.renderer.material = RegularMaterial;
            tile.IsValidGrid = false;
            tile.CostToGetTo = 0;
        }
        ValidTiles.Clear();
    }


    private Vector3 CalcInitPos() {
        return new Vector3(0, 0, 0);
    }

    public struct IntCoord {
        public int x;
        public int y;

        public IntCoord(int xp, int yp) {
            x = xp;
            y = yp;
        }
    }


    public void SpawnGrid() {
        

        // Spawned tiles are parented under this object, which keeps them grouped in the hierarchy.
        GameObject hexGridObject = new GameObject("HexGrid");

        // i counts passes and j the tiles within one. Both are floats and are cast to int when Row
        // and Column are stored.
        for (float i = 0; i < Height; i++) {
          

            for (float j = 0; j < Width; j ++) {
                GameObject obj = (GameObject)Instantiate(Square);

                GridTiles.Add(obj.GetComponent<GridTile>());
                // The tile just added is last in the list, so index equals i * Width + j. With
                // Width 4, i 1 and j 2 the index is 6, Row is 3 and Column is 2.
                int index = GridTiles.Count - 1;

            
                obj.GetComponent<GridTile>().IndexTest = index;
                obj.GetComponent<GridTile>().Row = (int)j + 1;
                obj.GetComponent<GridTile>().Column = (int)i + 1;

                Vector2 gridPos = new Vector2(j, i);
                // Row (j + 1) therefore follows world x, and Column (i + 1) follows world -z.
                obj.transform.position = CalcWorldCoord(gridPos);
                obj.transform.parent = hexGridObject.transform;

                //////////////
                // Our Collider
                ////////////// 

                Bounds bounds = obj.GetComponent<MeshFilter>().mesh.bounds;
                // The box collider, sized to the mesh and centred on the tile, is what
                // TacticalGUI's mouse raycast hits.
                BoxCollider boxCollider = obj.AddComponent<BoxCollider>();
                boxCollider.center = Vector3.zero;
                boxCollider.size = bounds.size;


                //////////////////////
                //Find Our Neighboors
                /////////////////////

                int[] tempNeighboors = new int[8];



                //Check If we are at top left
                if (i == 0 && j == 0) {
                    // First tile of the first pass: only index + 1, the tile below at index +
                    // Width, and its diagonal exist.
                    tempNeighboors = new int[3];
                    tempNeighboors[0] = index + 1;
                    tempNeighboors[1] = index + Width;  
                    tempNeighboors[2] = (index + Width) + 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Right border
                } else if (i == 0 && j == Width - 1) {
                    // Last tile of the first pass: the left neighbour and the two tiles below it.
                    tempNeighboors = new int[3];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index + Width;
                    tempNeighboors[2] = (index + Width) - 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Top Left
                } else if (i == Height - 1 && j == 0) {
                    // First tile of the last pass: the right neighbour and the tiles at index -
                    // Width and index - Width + 1.
                    tempNeighboors = new int[3];
                    tempNeighboors[0] = index + 1;
                    tempNeighboors[1] = index - Width;
                    tempNeighboors[2] = (index - Width) + 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Top Right
                } else if (i == Height - 1 && j == Width - 1) {
                    // Last tile of the last pass: the left neighbour and the two tiles above it.
                    tempNeighboors = new int[3];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index - Width;
                    tempNeighboors[2] = (index - Width) - 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Top
                } else if (i == 0 && j > 0) {
                    // Rest of the first pass: both sides plus the three tiles in the next pass.
                    tempNeighboors = new int[5];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index + 1;
                    tempNeighboors[2] = index + Width;
                    tempNeighboors[3] = (index + Width) + 1;
                    tempNeighboors[4] = (index + Width) - 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Bottom
                } else if (i == Height - 1 && j > 0) {
                    // Rest of the last pass: both sides plus the three tiles in the previous pass.
                    tempNeighboors = new int[5];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index + 1;
                    tempNeighboors[2] = index - Width;
                    tempNeighboors[3] = (index - Width) + 1;
                    tempNeighboors[4] = (index - Width) - 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Left
                } else if (i > 0 && j == 0) {
                    // Start of an inner pass: the right side plus the tiles above and below and
                    // their right diagonals.
                    tempNeighboors = new int[5];
                    tempNeighboors[0] = index + 1;
                    tempNeighboors[1] = index - Width;
                    tempNeighboors[2] = (index - Width) + 1;
                    tempNeighboors[3] = (index + Width);
                    tempNeighboors[4] = (index + Width) + 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                    //Right
                } else if (i > 0 && j == Width - 1) {
                    // End of an inner pass: the left side plus the tiles above and below and their
                    // left diagonals.
                    tempNeighboors = new int[5];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index - Width;
                    tempNeighboors[2] = (index - Width) - 1;
                    tempNeighboors[3] = (index + Width);
                    tempNeighboors[4] = (index + Width) -1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                } else {
                    // Inner tile: all eight surrounding indices. With Width 4 and index 5 they are
                    // 4, 6, 9, 10, 8, 1, 2 and 0.
                    tempNeighboors = new int[8];
                    tempNeighboors[0] = index - 1;
                    tempNeighboors[1] = index + 1;
                    tempNeighboors[2] = index + Width;
                    tempNeighboors[3] = (index + Width) + 1;
                    tempNeighboors[4] = (index + Width) - 1;
                    tempNeighboors[5] = (index - Width);
                    tempNeighboors[6] = (index - Width) + 1;
                    tempNeighboors[7] = (index - Width) - 1;
                    obj.GetComponent<GridTile>().SetNeighboors(tempNeighboors);
                }

            }

        }
    }

    // Update is called once per frame
    void Update() {

        // A right-click during the player's move cancels the selection, removes the highlights and
        // raises GridClear so the GUI hides its panels. The null check covers the case with no
        // subscribers.
        if (SelectedGrid != null && Input.GetMouseButtonDown(1) && GlobalControler.Instance.PlayerMove) {
            SelectedGrid = null;
            ClearValid();
            if (GridClear != null) GridClear();
        }

        // G toggles only the tile renderers; the colliders stay, so tiles can still be picked
        // while hidden.
        if (Input.GetKeyDown(KeyCode.G)) {
            _gridShown = !_gridShown;
            foreach (GridTile tile in GridTiles) {
                tile.GetComponent<MeshRenderer>().enabled = _gridShown;
            }
        }
        


        if (MovingShip != null) {
            Debug.Log(MovingShip);
            Vector3 targetDir = DestinationGrid.Center - MovingShip.transform.position;
            // RotateTowards takes radians, so the ship turns at most 2 radians per second.
            float step = 2 * Time.deltaTime;

            Vector3 targetRot =  Vector3.RotateTowards(MovingShip.transform.forward, targetDir, step, 0.0F);
            MovingShip.transform.rotation = Quaternion.LookRotation(targetRot);

            // Once the ship is within 1 degree of the target, it stops turning and the path is
            // resolved.
            if (Vector3.Angle(targetDir, MovingShip.transform.forward) < 1) {
                MovingShip = null;
                CalculatePath();
            }

        }

    }


    /// <summary>
    /// Greedy walk: from SelectedGrid, takes the neighbour whose centre is nearest
    /// DestinationGrid's centre and recurses until the two match, so each step adds one call to the
    /// stack. Ties keep the first neighbour in list order, because the comparison is strict.
    /// </summary>
    public void CalculatePath() {
        float lowestDistance = Mathf.Infinity;

        GridTile selectedGridTile = SelectedGrid;

        foreach (int index in SelectedGrid.NeighboorsIndex) {
            float sampleDis = GridTiles[index].SampleDistance();

            if (sampleDis < lowestDistance) {
                lowestDistance = sampleDis;
                selectedGridTile = GridTiles[index];
            }
        }
        _lastPos = SelectedGrid;
        SelectedGrid = selectedGridTile;

        // On arrival, the ship on FirstTile is moved to the destination, occupancy moves from
        // FirstTile to DestinationGrid, and both statics are cleared, which ends the selection.
        if (SelectedGrid == DestinationGrid) {
            FirstTile.ShipOnGrid.GetComponent<ShipGridPlacement>().MoveTheShip(DestinationGrid);
            FirstTile.IsObstructed = false;
            FirstTile.ShipOnGrid = null;
            DestinationGrid.IsObstructed = true;
            SelectedGrid = null;
            DestinationGrid = null;
        } else {
            CalculatePath();
        }
    }


    /// <summary>
    /// Uses the tiles the two ships stand on.
    /// </summary>
    public float GridDistance(GameObject enemy, GameObject target) {

        ShipGridPlacement enemyGridTile = enemy.GetComponent<ShipGridPlacement>();
        ShipGridPlacement targetGridTile = target.GetComponent<ShipGridPlacement>();

        Vector2 enemyPos = new Vector2(enemyGridTile.OnTile.Row, enemyGridTile.OnTile.Column);
        Vector2 targetPos = new Vector2(targetGridTile.OnTile.Row, targetGridTile.OnTile.Column);

        return Vector2.Distance(enemyPos, targetPos);
    }

    /// <summary>
    /// Euclidean distance in Row and Column units, not world units. Row 1, Column 1 to Row 4,
    /// Column 5 gives 5, and one diagonal step gives about 1.414.
    /// </summary>
    public float GridDistance(GridTile enemy, GridTile target) {

        Vector2 enemyPos = new Vector2(enemy.Row, enemy.Column);
        Vector2 targetPos = new Vector2(target.Row, target.Column);

        return Vector2.Distance(enemyPos, targetPos);
    }

    /// <summary>
    /// Counts the one-step turns needed from the ship's current facing to the facing toward
    /// destination, taking the shorter way round, and multiplies by ROTATION_COST.
    /// </summary>
    public float CalculateRotationCost(ShipGridPlacement curentShip, GridTile destination) {

        ShipDirection newDir = GetNewDirection(curentShip.OnTile, destination);
        ShipDirection currentDir = curentShip.ShipDir;

        ShipDirection tempDir = currentDir;

        int clockWise = 0;
        int counterClockWise = 0;
        int min = 0;

        // Steps forward through the enum and wraps from NorthWest to North, so the loop relies on
        // the values forming one contiguous run from North to NorthWest.
        while (tempDir != newDir) {

            if (tempDir == ShipDirection.NorthWest) {
                tempDir = ShipDirection.North;
                counterClockWise++;
            } else {
                tempDir++;
                counterClockWise++;
            }
        }

        tempDir = currentDir;

        // Steps backward, wrapping from North to NorthWest.
        while (tempDir != newDir) {

            if (tempDir == ShipDirection.North) {
                tempDir = ShipDirection.NorthWest;
                clockWise++;
            } else {
                tempDir--;
                clockWise++;
            }
        }

        // On a tie both counts are equal, so either gives the same cost.
        if (counterClockWise > clockWise) {
            min = clockWise;
        } else {
            min = counterClockWise;
        }

        return Mathf.Abs(min * LORConstants.ROTATION_COST);

    }

    /// <summary>
    /// Row decides North and South and Column decides East and West. A tile compared with itself
    /// matches no case and falls through to North.
    /// </summary>
    public ShipDirection GetNewDirection(GridTile curentGrid, GridTile desginationGrid) {
        if (curentGrid.Column == desginationGrid.Column && desginationGrid.Row > curentGrid.Row) {
            return ShipDirection.North;
        } else if (curentGrid.Column == desginationGrid.Column && desginationGrid.Row < curentGrid.Row) {
            return ShipDirection.South;
        } else if (curentGrid.Row == desginationGrid.Row && desginationGrid.Column > curentGrid.Column) {
            return ShipDirection.East;
        } else if (curentGrid.Row == desginationGrid.Row && desginationGrid.Column < curentGrid.Column) {
            return ShipDirection.West;
        } else if (desginationGrid.Row > curentGrid.Row && desginationGrid.Column < curentGrid.Column) {
            return ShipDirection.NorthWest;
        } else if (desginationGrid.Row > curentGrid.Row && desginationGrid.Column > curentGrid.Column) {
            return ShipDirection.NorthEast;
        } else if (desginationGrid.Row < curentGrid.Row && desginationGrid.Column < curentGrid.Column) {
            return ShipDirection.SouthWest;
        } else if (desginationGrid.Row < curentGrid.Row && desginationGrid.Column > curentGrid.Column) {
            return ShipDirection.SouthEast;
        }
        return ShipDirection.North;
    }

    /// <summary>
    /// Same rules as above, applied from FirstTile to DestinationGrid, so both must be set.
    /// </summary>
    public ShipDirection GetNewDirection() {
        if (FirstTile.Column == DestinationGrid.Column && DestinationGrid.Row > FirstTile.Row) {
            return ShipDirection.North;
        } else if (FirstTile.Column == DestinationGrid.Column && DestinationGrid.Row < FirstTile.Row) {
            return ShipDirection.South;
        } else if (FirstTile.Row == DestinationGrid.Row && DestinationGrid.Column > FirstTile.Column) {
            return ShipDirection.East;
        } else if (FirstTile.Row == DestinationGrid.Row && DestinationGrid.Column < FirstTile.Column) {
            return ShipDirection.West;
        } else if (DestinationGrid.Row > FirstTile.Row && DestinationGrid.Column < FirstTile.Column) {
            return ShipDirection.NorthWest;
        } else if (DestinationGrid.Row > FirstTile.Row && DestinationGrid.Column > FirstTile.Column) {
            return ShipDirection.NorthEast;
        } else if (DestinationGrid.Row < FirstTile.Row && DestinationGrid.Column < FirstTile.Column) {
            return ShipDirection.SouthWest;
        } else if (DestinationGrid.Row < FirstTile.Row && DestinationGrid.Column > FirstTile.Column) {
            return ShipDirection.SouthEast;
        }
        return ShipDirection.North;
    }

    public delegate void DelegateNothing();
    /// <summary>
    /// Raised by Update when a right-click cancels a selection; TacticalGUI subscribes to hide its
    /// panels.
    /// </summary>
    public static event DelegateNothing GridClear;

}
