using UnityEngine;

/// <summary>
/// The side a ship belongs to, set on the ship prefabs; GlobalControler sorts the ships by it.
/// </summary>
public class Faction : MonoBehaviour
{
    public Factions CurentFaction;
}
