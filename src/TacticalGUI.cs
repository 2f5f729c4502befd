/*
 * Turns mouse input over the grid into selection, movement and firing. Each frame it raycasts from
 * the main camera against the tile layer, updates the hostile panel and cursor for a hovered ship,
 * and handles left-clicks. A first click on a movable ship selects it and has GridValidator mark
 * the tiles it can reach. A later click on a valid tile commits the move by setting GridSpawner's
 * DestinationGrid and MovingShip, which GridSpawner.Update then carries out. Right-clicks and the
 * GridClear event hide both panels.
 */
using UnityEngine;

public class TacticalGUI : MonoBehaviour {

    public GameObject LeftPanel;
    public GameObject RightPanel;

    private GameObject _shipObjectLeft;
    private GameObject _shipObjectRight;

    public Texture2D CursorRegular;
    public Texture2D CursorTarget;

    private RaycastHit _rayCastHit;
    private GridTile _lastGrid;
    /// <summary>
    /// Only bit 10 is set, so the raycast hits only colliders on layer 10.
    /// </summary>
    private int _layerMask = 1024;
	// Use this for initialization
	void Start () {
        LeftPanel = GameObject.Find("LeftFrame");
        RightPanel = GameObject.Find("RightFrame");

        LeftPanel.SetActive(false);
        RightPanel.SetActive(false);

        CursorRegular = (Texture2D)Resources.Load("lor_cursor");
        CursorTarget = (Texture2D)Resources.Load("lor_cursor_target");

        GridSpawner.GridClear +=HandleGridClear;
	}

    private void HandleGridClear() {
        _shipObjectLeft = null;
        _shipObjectRight = null;
        LeftPanel.SetActive(false);
        RightPanel.SetActive(false);
    }

    private void HandleGridShipNoPress() {
        _shipObjectLeft = null;
        _shipObjectRight = null;
        LeftPanel.SetActive(false);
        RightPanel.SetActive(false);
    }

    private void HandleGridShipPress(GameObject shipObject) {
        if (shipObject.GetComponent<ShipGridPlacement>().IsPlayer) {
            _shipObjectLeft = shipObject;
            // If the pressed ship is already on the right panel, that panel is hidden so the ship
            // is not shown twice.
            if (_shipObjectLeft == _shipObjectRight) {
                RightPanel.SetActive(false);
            }
            LeftPanel.SetActive(true);

            LeftPanel.FindChild("FriendlyShipLabel").GetComponent<UILabel>().text = _shipObjectLeft.GetComponent<Assets.Scripts.Level.ObjectAttributes.ShipAttributes>().ShipClass.ToString().ToUpper();
        } else if (_shipObjectLeft != null && IsFacingTarget()) {
            // Fires as the enemy AI's ShootAndEnd does, at the grid distance rounded.
            float distance = (float)System.Math.Round(GridSpawner.Instance.GridDistance(_shipObjectLeft, shipObject));
            _shipObjectLeft.GetComponentInChildren<BeamLauncher>().fireBeam(shipObject, distance, 10, 10);
        }
        
    }

    private void HandleGridShipExitHover() {
        RightPanel.SetActive(false);

        

        Cursor.SetCursor(CursorRegular, Vector2.zero, CursorMode.Auto);
    }

    private void HandleGridShipHover(GameObject shipObject) {
        _shipObjectRight = shipObject;
        if (_shipObjectRight != _shipObjectLeft) {
            RightPanel.SetActive(true);
        }
        RightPanel.FindChild("HostileShipLabel").GetComponent<UILabel>().text = _shipObjectRight.GetComponent<Assets.Scripts.Level.ObjectAttributes.ShipAttributes>().ShipClass.ToString().ToUpper();

        if (LeftPanel.activeSelf && !_shipObjectRight.GetComponent<ShipGridPlacement>().IsPlayer) {
            Cursor.SetCursor(CursorTarget, new Vector2(0.9f, 0.9f), CursorMode.Auto);
        }
    }

    /// <summary>
    /// Aims from the left ship to the hovered ship's tile centre, so both ships must be set. Only
    /// an angle under 0.3 degrees counts as facing.
    /// </summary>
    public bool IsFacingTarget() {
        Vector3 targetDir = _shipObjectRight.GetComponent<ShipGridPlacement>().OnTile.Center - _shipObjectLeft.transform.position;
        float angle = Vector3.Angle(targetDir, _shipObjectLeft.transform.forward);

        if (angle < .3f) {
            return true;
        } else {
            return false;
        }
    }

	// Update is called once per frame
	void Update () {

        // Hides the panels on any right-click, even when GridSpawner's cancel does not run because
        // it is not the player's move.
        if (Input.GetMouseButtonDown(1)) {
            HandleGridClear();
        }

        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(mouseRay.origin, mouseRay.direction * 10000, Color.red);

        if (Physics.Raycast(mouseRay.origin, mouseRay.direction * 10000, out _rayCastHit, float.MaxValue, _layerMask)) {
            GridTile curGridTile = _rayCastHit.collider.GetComponent<GridTile>();

            // When the ray moves to a different tile, RaycastOut first resets the hostile panel
            // and cursor; then the new tile's hover is applied.
            if (curGridTile != _lastGrid) {
                RaycastOut();
                _lastGrid = curGridTile;
            }

            _lastGrid = curGridTile;
            RaycastResult(curGridTile);
            
        } else if (_lastGrid != null) {
            // Leaving the grid counts as leaving the last tile.
            RaycastOut();
            _lastGrid = null;
        }
	}

    /// <summary>
    /// Hover runs every frame; clicks are handled only on the frame the left button goes down.
    /// </summary>
    private void RaycastResult(GridTile tile) {
        if (tile.ShipOnGrid != null ) {
            HandleGridShipHover(tile.ShipOnGrid);
        }
        if (Input.GetMouseButtonDown(0)) {

            if (tile.ShipOnGrid != null && GlobalControler.Instance.PlayerMove) {
                HandleGridShipPress(tile.ShipOnGrid);
            } 
            

            // With nothing selected, only a tile whose ship passes CanMove becomes the selection.
            // It also becomes FirstTile, the start of the move.
            if (GridSpawner.SelectedGrid == null && GlobalControler.Instance.PlayerMove) {

                if (!tile.IsObstructed || tile.ShipOnGrid != null ) {
                    if (tile.ShipOnGrid != null) {
                        if (tile.ShipOnGrid.GetComponent<ShipGridPlacement>().CanMove()) {
                            GridSpawner.SelectedGrid = tile;
                            GridSpawner.Instance.FirstTile = tile;
                            GridValidator.Instance.ValidateMovableTiles(tile.ShipOnGrid, true);
                        }
                    }
                }
                

            } else {

                // With a selection active, a click on an unobstructed, valid tile other than the
                // selected one commits the move.
                if (!tile.IsObstructed && tile != GridSpawner.SelectedGrid && tile.IsValidGrid && GlobalControler.Instance.PlayerMove) {
                    HandleGridShipNoPress();
                    GridSpawner.DestinationGrid = tile;
                    // CostToGetTo must be read before ClearValid below, which zeroes it.
                    GridSpawner.SelectedGrid.ShipOnGrid.GetComponent<Assets.Scripts.Level.ObjectAttributes.ShipAttributes>().ActualShipSpeed -= tile.CostToGetTo;
                    // The parameterless GetNewDirection uses FirstTile and DestinationGrid, which
                    // were set just above.
                    GridSpawner.SelectedGrid.ShipOnGrid.GetComponent<ShipGridPlacement>().ShipDir = GridSpawner.Instance.GetNewDirection();
                    // Setting MovingShip starts the turn in GridSpawner.Update, which then calls
                    // CalculatePath.
                    GridSpawner.Instance.MovingShip = GridSpawner.SelectedGrid.ShipOnGrid;
                    GridSpawner.Instance.ClearValid();
                }
            }

        }
    }

    private void RaycastOut() {
        HandleGridShipExitHover();
       
    }
}
