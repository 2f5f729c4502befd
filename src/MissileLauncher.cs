using UnityEngine;

public class MissileLauncher : MonoBehaviour {

	public GameObject missilePrefab;
	public Transform target;
	public bool openFire = false;
	/// <summary>
	/// This is the total missile count per volley.
	/// </summary>
	public int volleySize = 99; //The number of models per volley
	
	public int modelsPerVolley = 24; //Number of models per volley that should be visible; The rest will be invisible
	public float timeBetweenMissiles = 0.5F;
	public int ammo = 2;
	
	private float timeleft;
	private int numFiredMissiles; //The number of missiles that have been fired
	
	private int interval;
	private int launchedModels;
	public AudioClip missileSound;
	
	// Use this for initialization
	void Start () {
		timeleft = timeBetweenMissiles;
		numFiredMissiles = 0;
		openFire = false;
		// Integer division. 99 / 24 = 4, so models 0, 4, 8, ... 96 are visible, giving 25 visible
		// models rather than 24. modelsPerVolley must not be 0.
		interval = volleySize / modelsPerVolley;
	}
	
	// Update is called once per frame
	void Update () {
		// One unit of ammo is spent per complete volley, not per missile.
		if(openFire && ammo>0){
			fireVolley();
		}
	}
	
	void fire(bool render){
		GameObject missile;
		missile = (GameObject)Instantiate(missilePrefab);
		missile.transform.position = transform.position;
		missile.GetComponent<ProjectileMove>().target = target;
		// This only toggles the Renderer. The hidden missile still collides and deals damage.
		missile.GetComponent<Renderer>().enabled = render;
		
		//Launch the missile
		missile.GetComponent<ProjectileMove>().launch = true;
		
		if(missileSound!=null){
			//Play Launching Missile Sound
			audio.PlayOneShot(missileSound);
		}		
	}
	
	void fireVolley(){
		timeleft -= Time.deltaTime;
		// At most one missile fires per frame, so a gap shorter than the frame time is capped by
		// the frame rate.
		if(timeleft < 0 && numFiredMissiles < volleySize){
			// launchedModels holds the index of the next visible shot. It advances by interval
			// each time a visible missile fires.
			if(numFiredMissiles==0 || numFiredMissiles==launchedModels){
				//Fire visible missile
				fire(true);
				launchedModels = launchedModels + interval;
			}else{
				//Fire missile directly behind the other
				fire(false);
			}
			//Increment the number of missiles fired
			numFiredMissiles++;
			
			//Reset timer to fire again
			timeleft = timeBetweenMissiles;
		}else if(numFiredMissiles == volleySize){
			//Stop firing
			openFire=false;
			
			//Reset launched model interval
			launchedModels = 0;
			
			//Reset the number of fired missiles, so that when
			//the spacecraft is asked to fire again, it will
			numFiredMissiles = 0;
			
			// The volley ends one frame after the last missile fires, which is when ammo drops.
			ammo--;
		}
	}	
}
