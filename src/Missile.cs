using UnityEngine;

/// <summary>
/// Cost, size, hit points and speed are recalculated once in Start from the flags below, so flags
/// changed after Start have no effect.
/// </summary>
public class Missile : MonoBehaviour {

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
	public bool NR; //No rotate missile direction as it travels to its target
	public bool MIRV; //MIRVs are submunition style warheads, so their relative risk can be reduced
	public bool EG; //Guidance range of the missile is significantly increased and can be assigned specific targets
	public bool HA; //Increased hardness - Total strength - Including hull, frangibility, durability. Increased resistance to Tracking reset
	public bool SH; //Shield Hardness - Takes more damage from ignored enemy shields. Costs too much
	public bool CL; //Cluster - Creates a randomly selected pattern of different weapons equal to the number of missiles fired. Costs too much
	public bool FST; //Speed increases with every launcher.Costs more with speed increase
	public bool OV; //Overkill - Increases damage capacity
	public bool EV; //Evasion - Reduces chance of being shot down, only if opponent has limited LMG
	
	
	// Use this for initialization
	void Start () {
		
		// Each modifier compounds on the result of the ones before it and truncates toward zero.
		// For example, cost 10 with ECCM becomes 12 (12.5 truncated), then with NR becomes 15.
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
		
		// ProjectileMove.speed is overwritten here, so the speed set on the prefab's
		// ProjectileMove is replaced by baseSpeed.
		gameObject.GetComponent<ProjectileMove>().speed = baseSpeed;	
		// This turns off collisions between all objects on layer 8, project-wide, not just for
		// this missile.
		Physics.IgnoreLayerCollision(8,8);
	}
	
	// Update is called once per frame
	void Update () {
		// When target is null, LookAt receives a null transform.
		if(!NR){
			transform.LookAt(gameObject.GetComponent<ProjectileMove>().target);
		}
	}
	
	/// <summary>
	/// With the check in OnCollisionEnter requiring hit &gt;= 21, damage applies only when the
	/// effective ecm is at most 79.
	/// </summary>
	void CalcHit(){
		hit = 100 - ecm;
	}
	
	float getHit(){
		return hit;
	}
	
	void setECM(float targetECM){
		ecm = targetECM;
		// ECCM halves the target's ecm before the hit is calculated. For example, 150 becomes 75,
		// which still just passes the check.
		if(ECCM){
			ecm = ecm / 2;
		}
	}
	
	/// <summary>
	/// Shield, Armor and Beam tags end the missile with no damage. Any other collider must carry
	/// Attributes, or the GetComponent call in that branch returns null.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Shield"){
			// Invisible missiles that trail behind a visible one make no explosion or sound, so a
			// volley shows only its visible models.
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
			if(gameObject.GetComponent<Renderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			Destroy(gameObject);
		}else if(collision.gameObject.tag == "Beam"){
			if(gameObject.GetComponent<Renderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			Destroy(gameObject);
		}else{	
			
			if(gameObject.GetComponent<Renderer>().enabled){
				GameObject ex;
				ex = (GameObject)Instantiate(explosion);
				ex.transform.position = transform.position;
				if(explosionSound!=null){
					AudioSource.PlayClipAtPoint(explosionSound, transform.position);
				}
				
			}
			// The ecm is read at impact from whatever object was hit, not from the assigned
			// target.
			setECM(collision.gameObject.GetComponent<Attributes>().ecm);
			CalcHit();
			if(hit >= 21){
				collision.gameObject.GetComponent<Attributes>().TakeMissileDamage(damage);			
			}
			
			Destroy(gameObject);
		}
	}
}
