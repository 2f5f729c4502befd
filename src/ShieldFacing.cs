/*
 * One shield facing that holds its strength, loses it to missile, torpedo and beam hits, and plays
 * a fading ripple on its material. A hit stores the projectile's position and lowers strength,
 * with a floor of zero. It then sets the ripple size to the fraction of strength left. Update
 * steps the ripple down until it ends and turns the collider off once strength is zero.
 */
using UnityEngine;

public class ShieldFacing : MonoBehaviour {
	
	public float shieldFacingStrenght;
	private Material shieldMaterial;
	
	private float maxStrenght;

	private Vector4 collisionCoordiantes;

	private bool shieldAnimation;
	private float timeEffectChanges;
	private float timeleft;

	private float radialFactor;
	private float radialFactorAnimation;
	
	// Use this for initialization
	void Start () 
	{
		shieldMaterial = renderer.material;
		shieldMaterial.SetFloat ("_RadialFactor", 0);
		shieldAnimation = false;
		timeleft = 0.3f;
		timeEffectChanges = 0.3f;
	}
	
	// Update is called once per frame
	void Update () {

		if (shieldAnimation == true) {
			playShieldAnimation();
		}
		
		if (shieldFacingStrenght <= 0f) {
			collider.enabled = false;
		}
	}
	
	public void calFacingStrenght(float shieldClass, float size)
	{
		// Strength is five times class times size, raised to at least 1, e.g. class 2 on size 3
		// gives 30. The floor also keeps maxStrenght nonzero for the division in
		// calculateRadialFactor.
		shieldFacingStrenght =  5* (shieldClass*size);

		if (shieldFacingStrenght < 1)
						shieldFacingStrenght = 1;

		maxStrenght = shieldFacingStrenght;
	}

	void OnCollisionEnter(Collision collision) {
		
		if (collision.gameObject.tag == "Missile" || collision.gameObject.tag == "Torpedo" || collision.gameObject.tag == "Beam") {
			
			int damage = 0;

			// The ripple is centred on the projectile's world position rather than on the contact
			// point.
			collisionCoordiantes.x = collision.gameObject.transform.position.x;
			collisionCoordiantes.y = collision.gameObject.transform.position.y;
			collisionCoordiantes.z = collision.gameObject.transform.position.z;
			shieldAnimation = true;

			if (collision.gameObject.tag == "Missile") {
				damage = collision.gameObject.GetComponent<Missile>().damage;
			}
			if (collision.gameObject.tag == "Torpedo") {
				damage =collision.gameObject.GetComponent<Torpedo>().damage;
			}
			
			if (collision.gameObject.tag == "Beam"){
				damage =collision.gameObject.GetComponent<Beam>().damage;
			}
			
			shieldFacingStrenght = shieldFacingStrenght - damage;
			
			if (shieldFacingStrenght < 0f) {
				shieldFacingStrenght = 0f;
			}
			// Computed after damage is applied, so the ripple reflects the strength left.
			calculateRadialFactor();
		}
	}

	private void playShieldAnimation() {

		timeleft -= Time.deltaTime;
		
		shieldMaterial.SetVector ("_Position", collisionCoordiantes);
		shieldMaterial.SetFloat ("_RadialFactor", radialFactorAnimation);
		// Every 0.3 seconds the ripple factor drops by 0.05. A facing left at half strength starts
		// at 0.5 and fades in about ten steps, roughly 3 seconds, while a facing emptied by the
		// hit starts at 0 and stops after one step.
		if (timeleft < 0) {
			radialFactorAnimation -= 0.05f;
			timeleft = timeEffectChanges;
			if (radialFactorAnimation <= 0f)
			{
				shieldAnimation = false;
			}
		}
	}


	private void calculateRadialFactor() {

		radialFactor = shieldFacingStrenght / maxStrenght;
		radialFactorAnimation = radialFactor;
	}
}
