using UnityEngine;

/// <summary>
/// Empty component; it holds no state and does nothing at start.
/// </summary>
public class DifficultyTooltip : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    
    }
}
