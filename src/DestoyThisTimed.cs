using UnityEngine;

public class DestoyThisTimed : MonoBehaviour {

	//how long in seconds before gameobject is destroyed/deleted
	public float destoyTime;

	// Use this for initialization
	void Start () {
	
		// The delay counts from Start. Zero removes the object after the current frame's update
		// loop.
		Destroy(gameObject,destoyTime);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
