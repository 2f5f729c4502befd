using UnityEngine;

public class ProjectileMove : MonoBehaviour {

	public Transform target;
	public float speed;
	public bool launch;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(launch && target != null){
			// MoveTowards never overshoots, so the projectile stops exactly on the target's
			// position. It freezes in place if the target is destroyed.
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);		
		}
	}
	
	//Launch the missile
	public void LaunchWeapon(){
		launch = true;
	}
}
