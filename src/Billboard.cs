using UnityEngine;

public class Billboard : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Runs once: 90 degrees about local X lays the sprite flat.
		transform.Rotate(90, 0, 0);
	}
}
