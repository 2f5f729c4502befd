using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the AI base for all Tactical Combat AI. All Tactical AI scripts should be based on this one
/// </summary>
public abstract class AITacticalBase : MonoBehaviour
{
	/// <summary>
	/// From the AI's side, FriendlyShips are its own ships and EnemyShips are the player's.
	/// EnemyShip is the AI ship currently acting.
	/// </summary>
	public List<GameObject> EnemyShips;
	public List<GameObject> FriendlyShips;
	public float Distance;
	public GameObject EnemyShip;
	public GameObject Target;
	public bool IsFacingTarget;
	public ShipDirection ShipDir;
	/// <summary>
	/// This is the index into FriendlyShips of the ship taking its turn.
	/// </summary>
	public int ShipPicker;
	
    public abstract void InitialiseAI();
    public abstract void AdvanceToNext(int index);
    public abstract void RequestTarget();
    public abstract void DecideAction();
    public abstract void EndOfTurn();
}
