/*
 * Tracks shield, armor and hull values for a ship or an installation and applies beam or missile
 * damage to them. Both damage methods drain the shield first, then armor, then ship health. They
 * set the destroyed flag that IsDestroyed reports.
 */
using UnityEngine;

/// <summary>
/// Class represents the Attributes of an Orbital Installation
/// as well as all ships of all size.
/// </summary>
public class Attributes : MonoBehaviour {

    public bool isOrbitalInstallation = false;
    public float shipHealth = 100f;
	public float shieldHealth = 100f;
	public float armor = 50f;
	public float ecm = 50f;
	private float beamDefensePenalty = 0f;
    private bool destroy = false;

    

    public bool IsDestroyed()
    {
        return destroy;
    }

	public void TakeBeamDamage(float damage) 
	{
        if (isOrbitalInstallation)
        {
            // Once set, this 20 percent cut applies to every later beam hit, e.g. 50 damage
            // becomes 50 * 80 / 100 = 40.
            beamDefensePenalty = 20f;
        }

		damage *= (100 - beamDefensePenalty) / 100;

		if (shieldHealth > 0) {
			if(damage <= shieldHealth) {
				shieldHealth -= damage;
			}
			else if (damage > shieldHealth) {
				// Damage left over after the shield breaks goes straight to armor and can drive it
				// negative. When that happens, the next hit skips armor and lands on ship health.
				damage -= shieldHealth;
				shieldHealth = 0;
				armor -= damage;
			}
		}
		
		else if (armor > 0) {
			if(damage <= armor) {
				armor -= damage;
			}
			else if (damage > armor) {
				// If armor can't absorb the whole hit, the object is marked destroyed at once and
				// the excess never reaches ship health.
				armor = 0;
				destroy = true;
			}
		}
		
		else {
			shipHealth -= damage;
		}

		if (shipHealth < 0) {
			destroy = true;
		}

	}

	public void TakeMissileDamage(float damage) 
	{
		
		if (shieldHealth > 0) {
			if(damage <= shieldHealth) {
				shieldHealth -= damage;
			}
			else if (damage > shieldHealth) {
				damage -= shieldHealth;
				shieldHealth = 0;
				armor -= damage;
			}
		}
		
		else if (armor > 0) {
			if(damage <= armor) {
				armor -= damage;
			}
			else if (damage > armor) {
				armor = 0;
				destroy = true;
			}
		}
		
		else {
			shipHealth -= damage;
		}
		
		if (shipHealth < 0) {
			destroy = true;
		}
	}

	public float GetEcm() {
		return ecm;
	}
}
