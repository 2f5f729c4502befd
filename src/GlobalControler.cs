/*
 * Holds the level's turn state and sorts the ships on the grid into player and enemy lists. Ships
 * add themselves to AllShipsOnGrid from their own Awake, Start then tags, layers and lists each
 * one by faction, and TurnEnd alternates sides, refilling the incoming side's speed and starting
 * the AI on the enemy turn.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Level.ObjectAttributes;

/// <summary>
/// Handles turn order and all objects on the level
/// </summary>
public class GlobalControler : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; ShipGridPlacement.Awake dereferences it, so it has to be set before any
    /// ship awakes.
    /// </summary>
    public static GlobalControler Instance;

    public Factions PlayerFaction;
    public Factions EnemyFaction;

    public AITacticalBase CurentAI;
    public bool PlayerMove;

    public List<GameObject> AllShipsOnGrid = new List<GameObject>();

    private List<ShipAttributes> _playerObjects = new List<ShipAttributes>();
    private List<ShipAttributes> _enemyObjects = new List<ShipAttributes>();

    private void Awake()
    {
        PlayerMove = true;
        PlayerFaction = Factions.Human;
        EnemyFaction = Factions.Katraxi;
        CurentAI = gameObject.AddComponent<KatraxiAI>();
        
        Instance = this;

    }
	// Use this for initialization
	private void Start () {
        // Ships are split only by comparing their Faction to PlayerFaction, so any faction other
        // than Human ends up on the enemy side and gets a ShipAI.
        foreach (var ship in AllShipsOnGrid)
        {
            if (ship.gameObject.GetComponent<Faction>().CurentFaction == PlayerFaction)
            {
                ship.tag = "Player";
                ship.gameObject.GetComponent<ShipGridPlacement>().IsPlayer = true;
                _playerObjects.Add(ship.gameObject.GetComponent<ShipAttributes>());
                ship.gameObject.layer = 9;
            }
            else
            {
                ship.tag = "Enemy";
                ship.AddComponent<ShipAI>();
                _enemyObjects.Add(ship.gameObject.GetComponent<ShipAttributes>());
                ship.gameObject.layer = 11;
            }
        }


	}

    public void TurnEnd()
    {
        if (PlayerMove)
        {
            PlayerMove = false;
            // Enemy speeds are refilled before the AI starts, so it moves ships that have their
            // full allowance.
            EnemyResetMove();
            CurentAI.InitialiseAI();
        }
        else
        {
            ResetPlayerMoves();
            PlayerMove = true;
        }
    }

    public void ResetPlayerMoves()
    {
        foreach (var obj in _playerObjects)
        {
            // CanMove compares ActualShipSpeed against 1 or 1.5, so refilling it to FullShipSpeed
            // lets each ship move again.
            obj.ActualShipSpeed = obj.FullShipSpeed;
        }
    }
    public void EnemyResetMove()
    {
        foreach (var obj in _enemyObjects)
        {
            obj.ActualShipSpeed = obj.FullShipSpeed;
        }
    }
}
