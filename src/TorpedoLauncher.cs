using UnityEngine;

public class TorpedoLauncher : MonoBehaviour {

	public GameObject torpedoPrefab;
	public Transform target;
	private int lifetime;
	public GameObject originShip;
	public bool openFire = false;
	public int volleySize = 99; //The number of models per volley
	
	public int modelsPerVolley = 24; //Number of models per volley that should be visible; The rest will be invisible
	public float timeBetweenTorpedos = 0.5F;
	
	private float timeleft;
	private int numFiredTorpedos; //The number of torpedos that have been fired
	
	private int interval;
	private int launchedModels;
	public AudioClip torpedoSound;
	
	// Use this for initialization
	void Start () {
		timeleft = timeBetweenTorpedos;
		numFiredTorpedos = 0;
		openFire = false;
		// Integer division, as in MissileLauncher. With the defaults this gives 4, and
		// modelsPerVolley must be nonzero.
		interval = volleySize / modelsPerVolley;
	}
	
	// Update is called once per frame
	void Update () {
		// There is no ammo limit, so each fireTorpedo call starts another full volley.
		if(openFire){
			fireVolley();
		}
	}
	
	void fire(bool render){
		GameObject torpedo;
		torpedo = (GameObject)Instantiate(torpedoPrefab);
		if(originShip != null){
			torpedo.GetComponent<Torpedo>().setOriginShip(originShip);
		}
		torpedo.transform.position = transform.position;
		// The int lifetime is passed as seconds to ProjectileLifeTime. A lifetime of 0 means the
		// torpedoes are never timed out.
		torpedo.GetComponent<ProjectileLifeTime>().destroyTime = lifetime;
		torpedo.GetComponent<ProjectileMove>().target = target;
		// This is the same invisible-trailing scheme as MissileLauncher. Hidden torpedoes still
		// hit and deal damage.
		torpedo.GetComponent<Renderer>().enabled = render;
		
		//Launch the torpedo
		torpedo.GetComponent<ProjectileMove>().launch = true;
		
		if(torpedoSound!=null){
			//Play Launching torpedo Sound
			audio.PlayOneShot(torpedoSound);
		}		
	}
	
	void fireVolley(){
		timeleft -= Time.deltaTime;
		if(timeleft < 0 && numFiredTorpedos < volleySize){
			if(numFiredTorpedos==0 || numFiredTorpedos==launchedModels){
				//Fire visible torpedo
				fire(true);
				launchedModels = launchedModels + interval;
			}else{
				//Fire torpedo directly behind the other
				fire(false);
			}
			//Increment the number of torpedos fired
			numFiredTorpedos++;
			
			//Reset timer to fire again
			timeleft = timeBetweenTorpedos;
		}else if(numFiredTorpedos == volleySize){
			//Stop firing
			openFire=false;
			
			//Reset launched model interval
			launchedModels = 0;
			
			//Reset the number of fired torpedos, so that when
			//the spacecraft is asked to fire again, it will
			numFiredTorpedos = 0;
		}
	}
	
	/// <summary>
	/// This replaces the target for torpedoes fired after this call. Torpedoes already in flight
	/// keep the transform they were given.
	/// </summary>
	public void fireTorpedo(GameObject target, int lifetime){
		this.target = target.transform;
		this.lifetime = lifetime;
		openFire=true;
	}
}
