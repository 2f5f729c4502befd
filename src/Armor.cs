/*
 * Sets the armor strength of a group of facing objects once at start, then keeps this object on
 * the ship's position every frame.
 */
using UnityEngine;

public class Armor : MonoBehaviour {

	public float structuralHits;
	private float armorBonus;
	public GameObject[] armorFacings;
	public bool titanium;
	public bool duranium;
	public bool zentronium;
	public bool adamantium;
	public bool neutronium;
	public bool organic;
	public GameObject ship;

	// Use this for initialization
	void Start () {

		// The flags are checked in this order, so if several are set the last true one wins. For
		// example, duranium plus neutronium gives 7, and with no flag set the bonus stays 0.
		if (titanium) {
			armorBonus=0;}

		if (duranium) {
			armorBonus=1;}

		if (zentronium) {
			armorBonus=3;}

		if (adamantium) {
			armorBonus=5;}

		if (neutronium) {
			armorBonus=7;}

		if (organic) {
			armorBonus=9;
		}

		for (int i = 0; i<armorFacings.Length; i++) {
			armorFacings[i].GetComponent<ArmorFacing>().calFacingStrenght(structuralHits,armorBonus, organic);
		}

		if (ship != null)
			this.transform.position = ship.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (ship != null)
			this.transform.position = ship.transform.position;
	}
}
