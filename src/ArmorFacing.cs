/*
 * Holds one armor facing's strength, which Armor sets at start through calFacingStrenght. Missile,
 * torpedo and beam hits lower the strength, with a floor of zero, and Update turns the collider
 * off once it reaches zero.
 */
using UnityEngine;

using Assets.Scripts.Level.Enums;

public class ArmorFacing : MonoBehaviour {
	
	public float armorFacingStrenght;
	private float maxStrenght;

	private bool organic;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
		if (armorFacingStrenght <= 0f) {
			collider.enabled = false;
		}
	}

	public void calFacingStrenght(float structuralHits, float armorBonus, bool organic)
	{
		// Strength is structural hits times bonus divided by six, e.g. 30 hits with bonus 3 gives
		// 15. A bonus of 0 gives 0, which disables the collider on the next Update.
		armorFacingStrenght = (structuralHits * armorBonus) / 6f; ;
		
		maxStrenght = armorFacingStrenght;

		this.organic = organic;
	}

	void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.tag == "Missile" || collision.gameObject.tag == "Torpedo" || collision.gameObject.tag == "Beam") {
			
			int damage = 0;

			if (collision.gameObject.tag == "Missile") {
				damage = collision.gameObject.GetComponent<Missile>().damage;
			}
			if (collision.gameObject.tag == "Torpedo") {
				damage =collision.gameObject.GetComponent<Torpedo>().damage;
			}
			
			if (collision.gameObject.tag == "Beam"){
				damage =collision.gameObject.GetComponent<Beam>().damage;
			}
			
			armorFacingStrenght = armorFacingStrenght - damage;
			
			if (armorFacingStrenght < 0f) {
				armorFacingStrenght = 0f;
			}
		}
	}

	public bool isOrganic() {
		return organic;
	}
}
