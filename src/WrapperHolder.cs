using UnityEngine;

/// <summary>
/// This scripts holds the save wrapper so that it can be read by afterwards loaded levels.
/// </summary>
public class WrapperHolder : MonoBehaviour
{
    public GlobalSaveWrapper SaveWrapper;

	// Use this for initialization
	void Awake () 
    {
        // Done in Awake, so it already holds before any Start in the scene runs.
        DontDestroyOnLoad(gameObject);
	}
}
