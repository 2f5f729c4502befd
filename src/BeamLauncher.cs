using UnityEngine;

public class BeamLauncher : MonoBehaviour {
	
	// beam projectile
	public GameObject beamPrefab;
	// origin ship for audio source
	public GameObject originShip;
	// target
	public Transform target;
	// beams sound
	public AudioClip beamSound;
	
	//fire the beam flag
	public bool openFire;
	
	private int lifetime;
	private float distance;
	private float total;
	
	// Use this for initialization
	void Start () {
		// Clears the flag, so a fireBeam call made before Start is dropped.
		openFire = false;
	}
	
	// Update is called once per frame
	void Update () {
		// if it is time to fire projectile
		if (openFire)
			fire();
	}
	
	void fire() {
		// instantiate beam
		GameObject beamObj = (GameObject)Instantiate(beamPrefab);
		// set the startinig position of the beam to gun barrel
		beamObj.transform.position = this.transform.position;
		// if the origin ship is not null
		if (originShip != null)
			{
			//set origin ship script's origin ship to the same in this script
			beamObj.GetComponent<Beam>().setOriginShip(originShip);
			}
		
		//set the projectiles lifetime
		beamObj.GetComponent<ProjectileLifeTime>().destroyTime = lifetime;
		// Stored only; the beam rolls damage and applies traits later in its own Start.
		beamObj.GetComponent<Beam>().setTargetDistance(distance);
		beamObj.GetComponent<Beam>().setTotalBeamAttack(total);
		
		//set the beams target
		beamObj.GetComponent<ProjectileMove>().target = target;
		
		//play the fire sound
		if (beamSound != null) {
			// Plays through this launcher's AudioSource, which must exist.
			audio.PlayOneShot(beamSound);
			}
		// "launch" the beam
		beamObj.GetComponent<ProjectileMove>().launch = true;
		
		// set the flag to false
		openFire = false;
	}
	
	/// <summary>
	/// Target must not be null. Only stores values; the beam spawns on the next Update, so two
	/// calls in one frame fire once with the last values.
	/// </summary>
	public void fireBeam (GameObject target, float targetDistance, float totalBeamAttack, int lifetime) {
		this.target = target.transform;
		this.lifetime = lifetime;
		distance = targetDistance;
		total = totalBeamAttack;
		openFire = true;
	}
}
