using UnityEngine;

/// <summary>
/// Holds a width and height in tiles.
/// </summary>
public class GridCapacity : MonoBehaviour {

    public int W, H;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
