using UnityEngine;

public class Torpedo : MonoBehaviour {

	public int damage;
	public int size;
	public int cost;

	public int hitPoints = 4;

	public int baseSpeed = 10;
	
	public GameObject explosion;
	public AudioClip explosionSound;
	
	private float hit;
	private float ecm;
	
	//Missile properties
	public bool ECCM; //Effective against ECM
	public bool NR; //No rotate torpedo direction as it travels to its target
	public bool MIRV; //MIRVs are submunition style warheads, so their relative risk can be reduced
	public bool EG; //Guidance range of the torpedo is significantly increased and can be assigned specific targets
	public bool HA; //Increased hardness - Total strength - Including hull, frangibility, durability. Increased resistance to Tracking reset
	public bool SH; //Shield Hardness - Takes more damage from ignored enemy shields. Costs too much
	public bool CL; //Cluster - Creates a randomly selected pattern of different weapons equal to the number of torpedos fired. Costs too much
	public bool FST; //Speed increases with every launcher.Costs more with speed increase
	public bool OV; //Overkill - Increases damage capacity
	public bool EV; //Evasion - Reduces chance of being shot down, only if opponent has limited LMG
	
	/* When firing torpedos from within a ship collider, the 
	 * collisions with ship colliders will need to be 
	 * disabled
	 */
	private GameObject ship;
	private Collider[] shieldArmor;
	
	// Use this for initialization
	void Start () {
		// The launcher calls setOriginShip right after Instantiate, before Start runs, so the ship
		// is known here. Only child colliders that are enabled at this moment are ignored.
		if(ship!=null){
			Physics.IgnoreCollision(collider, ship.collider);
			shieldArmor = ship.GetComponentsInChildren<Collider>();
			for(int i=0; i < shieldArmor.Length; i++){
				if(shieldArmor[i].enabled){
					Physics.IgnoreCollision(collider, shieldArmor[i]);
				}
			}
		}
		
		if(ECCM){
			cost=(int)(cost + cost * 0.25F);
			size=(int)(size + size * 0.25F);
		}
		if(NR){
			cost=(int)(cost + cost * 0.25F);
			size=(int)(size + size * 0.25F);
		}
		if(MIRV){
			cost=(int)(cost + cost * 0.25F);
			size=(int)(size + size * 0.25F);
		}
		if(EG){
			cost=cost + cost;
			size=size + size;
		}
		if(HA){
			hitPoints=hitPoints * 2;		
		}
		if(SH){
			cost=(int)(cost + cost * 0.5F);
			size=(int)(size + size * 0.5F);
		}
		if(CL){
			cost=(int)(cost + cost * 0.5F);
			size=(int)(size + size * 0.5F);
		}
		if(FST){
			baseSpeed=baseSpeed+8;
			cost=(int)(cost + cost * 0.25F);
			size=(int)(size + size * 0.25F);		
		}
		if(OV){
			damage=(int)(damage + damage * 0.5F);
			cost=(int)(cost + cost * 0.25F);
			size=(int)(size + size * 0.25F);		
		}
		if(EV){
			cost=cost + cost;
			size=size + size;		
		}
		
		// The target's Attributes must exist at Start. The launcher assigns the target in the same
		// frame the torpedo is instantiated, before Start runs. As in Missile, ECCM halves ecm.
		setECM(gameObject.GetComponent<ProjectileMove>().target.GetComponent<Attributes>().ecm);	
		gameObject.GetComponent<ProjectileMove>().speed = baseSpeed;	
		// This turns off collisions between all layer-8 objects globally, the same as in Missile.
		Physics.IgnoreLayerCollision(8,8);
	}
	
	// Update is called once per frame
	void Update () {
		if(!NR){
			transform.LookAt(gameObject.GetComponent<ProjectileMove>().target);
		}
	}
	
	void CalcHit(){
		// For example, an ecm of 79 gives 21, the lowest value that deals damage.
		hit = 100 - ecm;
	}
	
	float getHit(){
		return hit;
	}
	
	void setECM(float targetECM){
		ecm = targetECM;
		if(ECCM){
			ecm = ecm / 2;
		}
	}
	
	public void setOriginShip(GameObject ship){
		this.ship = ship;
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Shield"){
			if(gameObject.GetComponent<Renderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			Destroy(gameObject);
		}else if(collision.gameObject.tag == "Armor"){
			// The Armor branch and the default branch check LineRenderer, while the Shield branch
			// checks Renderer. Disabling the launcher's Renderer alone does not hide these
			// explosions.
			if(gameObject.GetComponent<LineRenderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			Destroy(gameObject);
		}else{	
			
			if(gameObject.GetComponent<LineRenderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			// The ecm was read from the assigned target at Start, not from the object that was
			// hit.
			CalcHit();
			if(hit >= 21){
				collision.gameObject.GetComponent<Attributes>().TakeMissileDamage(damage);			
			}
			
			Destroy(gameObject);
		}
	}
}
