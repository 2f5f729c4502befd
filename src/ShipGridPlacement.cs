/*
 * Controls one ship on the tactical grid. It registers the ship with GlobalControler, sets its
 * starting rotation from ShipDir and records the tile under it. MoveTheShip starts a move, and
 * Update then turns the ship, flies it to the tile centre and ramps the thrusters through PowerUp
 * and PowerDown; an arriving enemy raises EnemyReachedTileDestination.
 */
using UnityEngine;
using Assets.Scripts.Level.ObjectAttributes;


/**
 * Spawns a ship position on a grid tile
 **/
public class ShipGridPlacement : MonoBehaviour {
    /// <summary>
    /// Invoking this with no handler attached throws, so a handler must be subscribed before any
    /// enemy ship finishes a move.
    /// </summary>
    public delegate void EnemyReachedDestination();
    public static EnemyReachedDestination EnemyReachedTileDestination;

    public bool IsPlayer;
    public bool StartMoving;
    public Vector3 MoveTo;
    public GridTile DestinationGrid;
    public ShipDirection ShipDir;
    public GridTile OnTile;
    public bool PowerUp;
    public bool PowerDown;

    private bool _rotate;
    private bool _facingTarget;

    private SGT_Thruster[] _thrusters;

    private void Awake() {
        // Registers during Awake so GlobalControler.Start can sort this ship;
        // GlobalControler.Instance must already be set.
        GlobalControler.Instance.AllShipsOnGrid.Add(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Gathered once; Update reads _thrusters[0], so the ship model needs at least one
        // thruster.
        _thrusters = gameObject.GetComponentsInChildren<SGT_Thruster>();
        SetRotation();
        CheckTile();
    }

    /// <summary>
    /// Returns the same Y angles SetRotation applies: West 0, East 180, and each diagonal halfway
    /// between its neighbours, e.g. NorthEast 135 between North 90 and East 180.
    /// </summary>
    public static Vector3 GetDirectionControl(ShipDirection direction) 
    {
        switch (direction)
        {
            case ShipDirection.North:
                return new Vector3(0,90,0);

            case ShipDirection.West:
                return new Vector3(0, 0, 0);

            case ShipDirection.East:
                return new Vector3(0, 180, 0);

            case ShipDirection.South:
                return new Vector3(0, 270, 0);

            case ShipDirection.SouthEast:
                return new Vector3(0, 225, 0);

            case ShipDirection.SouthWest:
                return new Vector3(0, 315, 0);

            case ShipDirection.NorthEast:
                return new Vector3(0, 135, 0);

            case ShipDirection.NorthWest:
                return new Vector3(0, 45, 0);
        }

        return Vector3.zero;
    }

    //Applies the correct rotation based on the enum value given
    private void SetRotation()
    {
        switch (ShipDir)
        {
            case ShipDirection.North:
                transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    break;

            case ShipDirection.West:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    break;

            case ShipDirection.East:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    break;

            case ShipDirection.South:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                    break;

            case ShipDirection.SouthEast:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 225, 0));
                    break;

            case ShipDirection.SouthWest:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 315, 0));
                    break;

            case ShipDirection.NorthEast:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 135, 0));
                    break;

            case ShipDirection.NorthWest:
                    transform.rotation = Quaternion.Euler(new Vector3(0, 45, 0));
                    break;
        }
    }

    void CheckTile()
    {
        RaycastHit hit;
        // Casts straight down; only a hit on a collider tagged Square registers the ship on that
        // tile, otherwise OnTile keeps its old value.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, float.MaxValue))
        {

            if (hit.collider.CompareTag("Square"))
            {
                hit.collider.gameObject.GetComponent<GridTile>().SetShip(gameObject);
                OnTile = hit.collider.gameObject.GetComponent<GridTile>();
            }
        }
    }

    public bool CanMove()
    {
        var moveable = false;

        // Diagonal facings need more than 1.5 speed and others more than 1, so a ship with exactly
        // 1.5 can move straight but not diagonally.
        if (ShipDir == ShipDirection.NorthEast || ShipDir == ShipDirection.NorthWest ||
            ShipDir == ShipDirection.SouthEast || ShipDir == ShipDirection.SouthWest)
        {
            if (gameObject.GetComponent<ShipAttributes>().ActualShipSpeed > 1.5)
            {
                moveable = true;
            }
        }
        else if (gameObject.GetComponent<ShipAttributes>().ActualShipSpeed > 1)
        {
            moveable = true;
        }

        if (!IsPlayer)
        {
            moveable = false;
        }

        return moveable;
    }

    // Update is called once per frame
    void Update()
    {

        if (StartMoving)
        {
            // Travels 25 units per second toward MoveTo's X and Z at a fixed height of 0.1.
            float speed = 25 * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(MoveTo.x, 0.1f, MoveTo.z), speed);
            PowerUp = true;

            // Arrival is measured to DestinationGrid.Center itself, so the test expects the centre
            // to lie close to height 0.1.
            float dist = Vector3.Distance(transform.position, DestinationGrid.Center);

            if (dist < 0.3f)
            {
                // On arrival the tile is marked occupied, thrusters switch to ramping down, and
                // CheckTile refreshes OnTile.
                DestinationGrid.ShipOnGrid = gameObject;
                DestinationGrid.IsObstructed = true;
                PowerUp = false;
                PowerDown = true;
                CheckTile();

                if (!IsPlayer)
                {
                    EnemyReachedTileDestination();
                }

                StartMoving = false;
            }
        }

        if (_rotate)
        {
            
            
            // Turns at up to 2 radians per second; within 0.3 degrees it hands over to the flight
            // block above, which runs from the next frame.
            Vector3 targetDir = DestinationGrid.Center - gameObject.transform.position;
            
            float step = 2*Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(gameObject.transform.forward, targetDir, step, 0.0F);
            gameObject.transform.rotation = Quaternion.LookRotation(newDir);

            if (Vector3.Angle(targetDir, gameObject.transform.forward) < 0.3f)
            {
                StartMoving = true;
                MoveTo = DestinationGrid.Center;
                _rotate = false;
            }
        }

        if (PowerUp)
        {
            // Raises every throttle by one per second while the first reads below 1, so it can end
            // slightly above 1.
            if (_thrusters[0].ThrusterThrottle < 1f)
            {
                foreach (var sgtThruster in _thrusters)
                {
                    sgtThruster.ThrusterThrottle += Time.deltaTime;
                }
            }
        }

        if (PowerDown)
        {
            // Lowers at the same rate until the first thruster reaches 0.5, then stops, leaving
            // thrusters at about half throttle.
            if (_thrusters[0].ThrusterThrottle > 0.5f)
            {
                foreach (var sgtThruster in _thrusters)
                {

                    sgtThruster.ThrusterThrottle -= Time.deltaTime;

                }
            }
            else
            {
                PowerDown = false;
            }
        }
    }

    /// <summary>
    /// Uses the same 0.3 degree test as Update: the ship flies straight if it already faces the
    /// tile, otherwise it turns first.
    /// </summary>
    public void MoveTheShip(GridTile destination)
    {
        DestinationGrid = destination;
        Vector3 targetDir = DestinationGrid.Center - gameObject.transform.position;
        if (Vector3.Angle(targetDir, gameObject.transform.forward) < 0.3f)
        {
            _facingTarget = true;
        }
        else
        {
            _facingTarget = false;
        }
        if (_facingTarget)
        {
            StartMoving = true;
            MoveTo = DestinationGrid.Center;
        }
        else
        {
            _rotate = true;
        }
    }
}
