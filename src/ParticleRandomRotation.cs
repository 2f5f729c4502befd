using UnityEngine;

public class ParticleRandomRotation : MonoBehaviour {
	//max euler angles in all 3 dimensions
	public float rotationMaxX;
	public float rotationMaxY;
	public float rotationMaxZ;

	//actual euler angles
	private float rotX;
	private float rotY;
	private float rotZ;

	// Use this for initialization
	void Start () {
		//calculate random euler angles
		rotX = Random.Range(-rotationMaxX,rotationMaxX);
		rotY = Random.Range(-rotationMaxY,rotationMaxY);
		rotZ = Random.Range(-rotationMaxZ,rotationMaxZ);
		// Applied once, on top of the object's existing rotation. A zero maximum leaves that axis
		// unchanged.
		transform.Rotate(rotX,rotY,rotZ);
		
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
