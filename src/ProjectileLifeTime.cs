using UnityEngine;

public class ProjectileLifeTime : MonoBehaviour {

	public float destroyTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		startTimer();
	}
	
	public void startTimer(){
		// A zero destroyTime means this component never removes the object.
		if(destroyTime!=0){
			Destroy(gameObject, destroyTime);
		}
	}
}
