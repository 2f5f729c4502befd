/*
 * Sets up a ship's shield facings from shield class and ship size at start and keeps this object
 * on the ship's position every frame. A private recharge step raises every facing by a share of
 * the strongest facing's current strength.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	public float shieldClass;
	public float shipSize;
	public GameObject[] shieldFacings;
	public bool shipMoved;
	public GameObject ship;
		
	// Use this for initialization
	void Start () {

		for (int i = 0; i < shieldFacings.Length; i++) {
			shieldFacings[i].GetComponent<ShieldFacing>().calFacingStrenght(shieldClass, shipSize);
		}

		shipMoved = false;

		if (ship != null)
			this.transform.position = ship.transform.position;

	}
	
	// Update is called once per frame
	void Update () {

		if (ship != null)
			this.transform.position = ship.transform.position;
	}

	private void recharge() {
		// Starts at 1, so when every facing is at or below 1 each one gains 0.3, or 0.6 after the
		// ship has moved. A strongest facing of 50 adds 15 to each facing when shipMoved is false.
		float maxStrenght = 1;

		for (int i = 0; i < shieldFacings.Length; i++) {
			if (shieldFacings[i].GetComponent<ShieldFacing>().shieldFacingStrenght > maxStrenght)
			{
				maxStrenght =shieldFacings[i].GetComponent<ShieldFacing>().shieldFacingStrenght;
			}
		}

		float rechargeRate;

		if (shipMoved == false) {
			rechargeRate = maxStrenght*0.3f;
		}

		else {
			rechargeRate = maxStrenght*0.6f;
		}

		for (int i = 0; i < shieldFacings.Length; i++) {
			shieldFacings[i].GetComponent<ShieldFacing>().shieldFacingStrenght += rechargeRate;
		}

	}
}
