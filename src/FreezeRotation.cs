/*
 * Resets its GameObject's world rotation every frame to the quaternion given to init.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour {
	Quaternion rotation;
	public void init(Quaternion rotation)
	{
		this.rotation = rotation;
	}
	void Update () 
	{
	    gameObject.transform.rotation = rotation;
	}
}
