using UnityEngine;

/// <summary>
/// This class is called to be attached to alien ships that need to run behaviours
/// This class just holds a single target for the ship to cache the target
/// </summary>
public class ShipAI : MonoBehaviour
{
    /// <summary>
    /// This holds the target chosen for this ship when the AI turn starts.
    /// </summary>
    public GameObject Target;
}
