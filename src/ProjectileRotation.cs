using UnityEngine;

public class ProjectileRotation : MonoBehaviour {

	public float rotationMaxX;
	public float rotationMaxY;
	public float rotationMaxZ;
	
	private float rotx;
	private float roty;
	private float rotz;
	
	
	// Use this for initialization
	void Start () {
		// A random spin per axis is chosen once, within plus or minus the max.
		rotx = Random.Range(-rotationMaxX,rotationMaxX);
		roty = Random.Range(-rotationMaxY,rotationMaxY);
		rotz = Random.Range(-rotationMaxZ,rotationMaxZ);
	}
	
	// Update is called once per frame
	void Update () {
		// The angles are in degrees per frame, not per second, so the spin speed depends on the
		// frame rate.
		transform.Rotate(rotx, roty, rotz);
	}
}
