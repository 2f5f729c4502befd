using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Level.ObjectAttributes;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// This is the Tactical AI for the Katraxi, it inherits the base Tactical AI class
/// All of the AI logic was constructued in my logic rambles TM
/// </summary>
public class KatraxiAI : AITacticalBase
{
    public float SearchRadius;
    private List<GameObject> _validTargets = new List<GameObject>();
    private bool _rotate;
    private GameObject _curentTarget;

    #region Events and other stuff
    void Start()
    {
        SearchRadius = 6f;
        //shooting and stuff
        ShipGridPlacement.EnemyReachedTileDestination += EnemyReachedTileDestination;
    }

    /// <summary>
    /// When a move finishes, the ship fires if it already faces its target. Otherwise it turns if
    /// it has at least 2 speed left, or it passes the turn to the next ship.
    /// </summary>
    private void EnemyReachedTileDestination()
    {
        if (IsFacingTarget)
        {
            ShootAndEnd();
        }
        else
        {
            if (EnemyShip.GetComponent<ShipAttributes>().ActualShipSpeed >= 2)
            {
                RotateToTarget();
            }
            else
            {
                AdvanceToNext(ShipPicker + 1);
            }
        }
    }
    #endregion

    //this is the main chunk of the AI
    private void Update()
    {
        if (_rotate)
        {
            Vector3 dir = _curentTarget.GetComponent<ShipGridPlacement>().OnTile.Center - EnemyShip.transform.position;
            float rotSpeed = 2 * Time.deltaTime;
            var newDir = Vector3.RotateTowards(EnemyShip.transform.forward, dir, rotSpeed, 0.0F);
            EnemyShip.transform.rotation = Quaternion.LookRotation(newDir);

            // The 0.3 degree tolerance must match CheckSide, or a finished turn would not count as
            // facing the target.
            if (Vector3.Angle(dir, EnemyShip.transform.forward) < 0.3f)
            {
                _rotate = false;
                IsFacingTarget = true;
                // The cost of turning is taken off only once the turn is done. DecideAction then
                // runs again with the ship now facing its target.
                EnemyShip.GetComponent<ShipAttributes>().ActualShipSpeed -= GridSpawner.Instance.CalculateRotationCost(EnemyShip.GetComponent<ShipGridPlacement>(), _curentTarget.GetComponent<ShipGridPlacement>().OnTile);
                DecideAction();
            }
        }
    }

    //this is called by GlobalCotroler.cs on the global level
    public override void InitialiseAI()
    {
        ShipPicker = 0;
        // Tags are reversed here: ships tagged "Enemy" belong to this AI.
        FriendlyShips = GameObject.FindGameObjectsWithTag("Enemy").ToList();
        EnemyShips = GameObject.FindGameObjectsWithTag("Player").ToList();
        // Each ship's target is chosen once, at the start of the turn, and stored on its ShipAI.
        foreach (var ship in FriendlyShips)
        {
			EnemyShip = ship;
            RequestTarget();
            ship.GetComponent<ShipAI>().Target = Target;
        }

        IsFacingTarget = false;
        _rotate = false;
        AdvanceToNext(0);
    }

    //cycle through all of the ships
    public override void AdvanceToNext(int index)
    {
        // Once the index passes the last ship, the AI's turn ends.
        if( FriendlyShips.Count - 1 >= index)
        {
            GridSpawner.Instance.ClearValid();
            IsFacingTarget = false;
            ShipPicker = index;
            EnemyShip = FriendlyShips[index];
            _curentTarget = EnemyShip.GetComponent<ShipAI>().Target;
            DecideAction();
        }
        else
        {
            EndOfTurn();
        }
    }

    /// <summary>
    /// Request a possible target, put it into a list first, then choose wealtests
    /// </summary>
    public override void RequestTarget()
    {
        CheckEnemiesInRadius();
        CalculateWeakest();
    }

    //The main AI
    public override void DecideAction()
    {
        // Grid distance is rounded to a whole number before it feeds the hit chance and the beam.
        Distance = (float)Math.Round(GridSpawner.Instance.GridDistance(EnemyShip, _curentTarget));
        float chance = Beam.CalcChance(Distance);

        // The ship fires only at a 50% hit chance or better. Below that it moves closer if it has
        // any speed left.
        if (chance >= .5f)
        {
            CheckSide();
            if (IsFacingTarget)
            {
                ShootAndEnd();
                return;
            }

            // Turning needs at least 2 speed. A ship with less gives up its shot this turn.
            if (EnemyShip.GetComponent<ShipAttributes>().ActualShipSpeed >= 2)
            {
                RotateToTarget();
            }
            else
            {
                AdvanceToNext(ShipPicker + 1);
            }
        }
        else if (EnemyShip.GetComponent<ShipAttributes>().ActualShipSpeed > 0)
        {
            MoveToOptimalGrid();
        }
        else
        {
            AdvanceToNext(ShipPicker + 1);
        }
    }

    //calculate best possible square to advance towards for future shots
    private void MoveToOptimalGrid()
    {
        GridValidator.Instance.ValidateMovableTiles(EnemyShip, false);
        GridTile optimalGrid = GridValidator.Instance.CalculateOptimal(EnemyShip.GetComponent<ShipGridPlacement>(), _curentTarget.GetComponent<ShipGridPlacement>());
        GridSpawner.DestinationGrid = optimalGrid;
        EnemyShip.GetComponent<ShipGridPlacement>().MoveTheShip(optimalGrid);
        // Speed is taken off when the move is ordered. The arrival event then continues the
        // decision.
        EnemyShip.GetComponent<ShipAttributes>().ActualShipSpeed -= optimalGrid.CostToGetTo;
    }

    //launch the beammmmm
    private void ShootAndEnd()
    {
        EnemyShip.GetComponentInChildren<BeamLauncher>().fireBeam(_curentTarget, Distance, 10, 10);
        AdvanceToNext(ShipPicker + 1);
    }

    //gets the side the ship is currently facing
    public void CheckSide()
    {
        Vector3 dir = _curentTarget.GetComponent<ShipGridPlacement>().OnTile.Center - EnemyShip.transform.position;
        if (Vector3.Angle(dir, EnemyShip.transform.forward) < 0.3f)
        {
            IsFacingTarget = true;
        }
        else
        {
            IsFacingTarget = false;
        }
    }

    //catch to trigger the update
    public void RotateToTarget()
    {
        _rotate = true;
    }

    //clean up
    public override void EndOfTurn()
    {
        _validTargets.Clear();
        GlobalControler.Instance.TurnEnd();
    }
    #region Internal Functions

    //Internal: checks if there are any enemy ships, in valid range relative to the ship
    private void CheckEnemiesInRadius()
    {
        _validTargets.Clear();
        float offset = 0;
        GameObject closest = null;

        // this is to stop it from running forever if not valid targets are found. Currently im just expanding the search radius
        while (closest == null && EnemyShips.Count > 0)
        {
            foreach (var targ in EnemyShips)
            {
                // With SearchRadius 6, the first pass takes ships closer than 9, the next pass
                // closer than 10, and so on.
                if (Vector3.Distance(EnemyShip.transform.position, targ.transform.position) < SearchRadius + (3+offset))
                {
                    closest = targ;
                    _validTargets.Add(targ);
                }
            }
            offset++;
        }
    }

    //Internal: calculates the weakest target between targets found
    private void CalculateWeakest()
    {
        int weakest = Int32.MaxValue;
        GameObject optimal = null;
        foreach (var targ in _validTargets)
        {
            // Weakness is shield HP plus the shield tech level. On a tie, the first target found
            // is kept.
            int hp = targ.GetComponent<ShipAttributes>().ActualShieldHP;
            int tech = (int)targ.GetComponent<ShipAttributes>().ShieldTechnology;
            int total = hp + tech;

            if (total < weakest)
            {
                weakest = total;
                optimal = targ;
            }
        }
        Target = optimal;
    }
    #endregion
}
