using UnityEngine;
using Vectrosity;
using System;

public class Beam : MonoBehaviour {
	
	public int damage;
	public int size;
	public int cost;
	public int xd;
	public int dy;
	
	private GameObject ship;
	private Collider[] shieldArmor;
	public GameObject explosion;

	// army sounds
	public AudioClip explosionSound;
	
	// max range
	private int maxRange;

	// used to calc hit
	private float hit;
	private float targetBonus;
	private bool subSystemTarget;
	private float targetShipDefense;
	private float totalBeamAttack;
	private float damageRange;
	private float targetDistance;
	
	// used to determine if it ignores armor or shield
	private bool ignoreArmor;
	private bool ignoreShields;
	
	// public bools to determine what attribute the beam has
	public bool HV;
	public bool SM;
	public bool PD;
	public bool AP;
	public bool CO;
	public bool NR;
	public bool SP;
	public bool AF;
	public bool EV;
	
	public bool electronicTargetBonus;
	public bool opticalTargetBonus;
	public bool positronicTargetBonus;
	public bool isotronicTargetBonus;
	public bool quantumTargetBonus;
	
	// Use this for initialization
	void Start () {
		// The origin ship must be set right after Instantiate, before Start runs, or the beam can
		// collide with its own ship.
		if(ship != null)
			{
			// ignore origin ship collider
			Physics.IgnoreCollision(collider, ship.collider);
			// get the ships colliders
			shieldArmor = ship.GetComponentsInChildren<Collider>();
			// ignore the ship's shield and armor colliders
			for (int i= 0; i < shieldArmor.Length; i++)
				{
				// Disabled colliders are skipped, so a part enabled later still collides with the
				// beam.
				if (shieldArmor[i].enabled) {
					Physics.IgnoreCollision(collider, shieldArmor[i]);
					}
				}
			}
		// Rolls only when both are nonzero; otherwise the preset damage stays. Random.Range on
		// ints excludes the upper bound, so xd 2 and dy 6 gives 2 to 11. The roll comes before the
		// trait multipliers so they scale it.
		if ((xd != 0) && (dy != 0)) {
			damage = UnityEngine.Random.Range(xd, xd*dy);
			}

		// initialize and set ignore armor and shield to false
		ignoreArmor = false;
		ignoreShields = false;
		// set damage for each armament
		if (HV)
			{
			 // Traits stack in this order and each step truncates to int; damage 10 with HV, SM
			 // and PD becomes 15, 26, then 13.
			 damage = (int)(damage + (damage/2.0f));
			 maxRange = 50;
			}
		if (SM)
			{
			 damage = (int)(damage + (damage*0.75f));
			}
		if (PD)
			{
			 damage = (int)(damage/2.0f);
			}
		if (AP)
			{
			ignoreArmor = true;
			ignoreArmorCollider();
			// AP, CO and AF each add half, NR a quarter and EV doubles, compounding with
			// truncation; cost 10 with AP and EV becomes 15, then 30.
			cost = (int)(cost + (cost/2.0f));
			size = (int)(size + (size/2.0f));
			}
		if (CO)
			{
			cost = (int)(cost + (cost/2.0f));
			size = (int)(size + (size/2.0f));
			}
		if (NR)
			{
			cost = (int)(cost + (cost/4.0f));
			size = (int)(size + (size/4.0f));
			}
		if (SP)
			{
			ignoreShields = true;
			// Ignores every Shield-tagged collider present at this moment, the target's included;
			// shields spawned after Start still block.
			ignoreShieldCollider();
			}
		if (AF)
			{
			cost = (int)(cost + (cost/2.0f));
			size = (int)(size + (size/2.0f));
			}
		if (EV)
			{
			cost = cost + cost;
			size = size + size;
			}
	}
	
	// Update is called once per frame
	void Update () {
		// Needs a ProjectileMove with a target; keeps the beam facing it every frame.
		gameObject.transform.LookAt(gameObject.GetComponent<ProjectileMove>().target);
	}
	
	/// <summary>
	/// Changes damageRange in place for HV and PD, so it must run once, after
	/// CalcDamagePontencialRange; a second call halves or doubles it again.
	/// </summary>
	void CalcHit() 
	{
		// calc hit
		// Hit = 1 - (Total BAttack + DPR + .1 - TargetShip's Defensive Modifiers)
		
		//HV damage is half normal
		if (HV)
			damageRange = damageRange / 2;
			
		//PD damage is double normal at short range
		if (PD)	
			damageRange = damageRange * 2;
		
		// If NR damage range is always 0.0
		if (NR)
			damageRange = 0.0f;
		// Attack 0.5, damageRange 0.9 and defense 0.3 give 1 - (1.5 - 0.3) = -0.2 before bonuses;
		// hit is not clamped.
		hit = 1.0f - ((totalBeamAttack + damageRange + .1f) - targetShipDefense);
		// SM (beams only - not kinetics) get a .1 bonus
		if (SM)
			hit += 0.1f;
		// PD get a .25 bonus at short range
		if (PD)
			hit += 0.25f;
		// C0 short burst precisely allocated - 1/2 range: get a .25 bonus
		if (CO)
			hit += 0.25f;
		// if target is subsystem, -.5
		if (subSystemTarget)
			hit -= 0.5f;
		
		//Add bonus to hit for total based on target type of device.
		if (electronicTargetBonus)
			hit = hit + 0.25f;
		if (opticalTargetBonus)
			hit = hit + 0.50f;
		if (positronicTargetBonus)
			hit = hit + 0.75f;
		if (isotronicTargetBonus)
			hit = hit + 1.00f;
		if (quantumTargetBonus)
			hit = hit + 1.25f;
	}
	
	public void setTargetDistance(float distance) {
		targetDistance = distance;
	}
	
	void CalcDamagePontencialRange()
	{
		// calc damage potential. Less for further away.
		if (targetDistance <= 3.0f)
		{
			damageRange = 1.0f;
			return;	
		}		
		// A distance between bands, such as 3.5, matches nothing and leaves damageRange as it was.
		if ((targetDistance >= 4.0f) && (targetDistance <= 6.0f))
		{
			damageRange = 0.9f;
			return;	
		}			
		if ((targetDistance >= 7.0f) && (targetDistance <= 9.0f))
		{
			damageRange = 0.8f;
			return;	
		}			
		if ((targetDistance >= 10.0f) && (targetDistance <= 12.0f))
		{
			damageRange = 0.7f;
			return;	
		}
		if ((targetDistance >= 13.0f) && (targetDistance <= 15.0f))
		{
			damageRange = 0.6f;
			return;	
		}			
		if ((targetDistance >= 16.0f) && (targetDistance <= 18.0f))
		{
			damageRange = 0.5f;
			return;	
		}	
		if ((targetDistance >= 19.0f) && (targetDistance <= 21.0f))
		{
			damageRange = 0.4f;
			return;	
		}			
		if ((targetDistance >= 22.0f) && (targetDistance <= 24.0f))
		{
			damageRange = 0.3f;
			return;	
		}	
		if (targetDistance >= 25.0f)
		{
			damageRange = 0.2f;
			return;	
		}	
		return;
	}
	
	public static float CalcChance(float distance) 
	{
		// calc damage potential. Less for further away.
		if (distance <= 3.0f)
		{
			return 1.0f;	
		}		
		// A distance between bands, such as 6.5, falls through to the final 0.
		if ((distance >= 4.0f) && (distance <= 6.0f))
		{
			return 0.9f;	
		}			
		if ((distance >= 7.0f) && (distance <= 9.0f))
		{
			return 0.8f;	
		}			
		if ((distance >= 10.0f) && (distance <= 12.0f))
		{
			return 0.7f;	
		}
		if ((distance >= 13.0f) && (distance <= 15.0f))
		{
			return 0.6f;	
		}			
		if ((distance >= 16.0f) && (distance <= 18.0f))
		{
			return 0.5f;	
		}	
		if ((distance >= 19.0f) && (distance <= 21.0f))
		{
			return 0.4f;	
		}			
		if ((distance >= 22.0f) && (distance <= 24.0f))
		{
			return 0.3f;	
		}	
		if (distance >= 25.0f)
		{
			return 0.2f;	
		}	
		// if target is not within anyrange return 0
		return 0.0f;
	}
	
	public void setTotalBeamAttack(float total) {
		totalBeamAttack = total;
	}
	
	public void setOriginShip(GameObject ship) {
		this.ship = ship;
	}
	
   	void OnCollisionEnter(Collision collision) {
   		// if collision had a tag of shield, armor, missile or torpedo
   		if((collision.gameObject.tag == "Shield") || (collision.gameObject.tag == "Armor") || (collision.gameObject.tag == "Missile") || (collision.gameObject.tag == "Torpedo"))
   			{
      		// Only these four tags explode and destroy the beam; other contacts leave it alive.
      		GameObject partical = (GameObject)Instantiate(explosion);
      		partical.transform.position = this.transform.position;
			if (explosionSound != null)
      			AudioSource.PlayClipAtPoint(explosionSound, transform.position);
      		// destory projectile
      		Destroy(gameObject);
      		}
	}
	
	private void ignoreShieldCollider()
	{
		GameObject[] objectCollection = GameObject.FindGameObjectsWithTag("Shield");
		for (int i = 0; i < objectCollection.Length; i++)
			{
			// if this is a shield
			if (objectCollection[i].GetComponent<Collider>() != null)
				Physics.IgnoreCollision(collider, objectCollection[i].collider);
			}
	}
	
	private void ignoreArmorCollider()
	{
		GameObject[] objectCollection = GameObject.FindGameObjectsWithTag("Armor");
		for (int i = 0; i < objectCollection.Length; i++)
			{
			// if this is armor
			if (objectCollection[i].GetComponent<Collider>() != null)
				{
				// Every Armor-tagged object with a collider must carry ArmorFacing; organic armor
				// is never ignored.
				if(!objectCollection[i].GetComponent<ArmorFacing>().isOrganic())
					{
					if (objectCollection[i].collider.enabled)
						Physics.IgnoreCollision(collider, objectCollection[i].collider);
					}
				}
			}
	}
}
