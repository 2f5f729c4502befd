/*
 * Keeps a particle starfield centred on the main camera and turned with it. Start places
 * starfieldCount stars on a sphere of radius starfieldScale, each tinted between the two colours.
 * Update moves this object onto the camera, then LateUpdate rewrites every particle and dims each
 * star by how far it moved since the previous frame.
 */
using System;
using UnityEngine;

public class RotateStarfield: MonoBehaviour
{
	public int starfieldCount=100;
	public int starfieldScale=100;
	public float starfieldDimDistance=0.5f;
	public float starfieldStarSize=0.2f;
	public int starfieldSeed=0;
	public Color starColorA=new Color(1.0f,1.0f,1.0f,1.0f);
	public Color starColorB=new Color(0.25f,0.3f,0.65f,1.0f);
	Vector3 radius;
	ParticleSystem.Particle[] points;
	Vector3[] startingPosition;
	Color[] starColor;
	GameObject mainCam = null;

	void Start ()
	{
		mainCam = Camera.main.gameObject;
		points = new ParticleSystem.Particle[starfieldCount];
		startingPosition = new Vector3[starfieldCount];
		starColor = new Color[starfieldCount];
		for (int i=0; i < starfieldCount; i++) {
			startingPosition [i] = UnityEngine.Random.onUnitSphere * (float)starfieldScale;
			starColor [i] = Color.Lerp (starColorA, starColorB, UnityEngine.Random.Range (0.0f, 1.0f));
			points [i].position = startingPosition [i];
			points [i].color = starColor [i];
			points [i].size = starfieldStarSize * UnityEngine.Random.Range (0.5f, 1.0f);
			points [i].velocity = new Vector3 (1.0f, 0.0002f, 0.0f);
		}
	}

	void Update ()
	{
		mainCam = Camera.main.gameObject;
		gameObject.transform.position = mainCam.transform.position;
		gameObject.transform.rotation = mainCam.transform.rotation;
	}

	void LateUpdate ()
	{
		for (int i=0; i < starfieldCount; i++) {
			Vector3 previousPosition = points [i].position;
			points [i].position = Quaternion.Inverse (mainCam.transform.rotation) * startingPosition [i];
			points [i].velocity = points [i].position - previousPosition;
			// A near-still star is given speed 0.1, so with the default dim distance of 0.5 it
			// shows at (0.5 - 0.1) / 0.5 = 80% of its colour.
			if (points [i].velocity.magnitude < 0.05f) {
				points [i].velocity = new Vector3 (0.1f, 0.0f, 0.0f);
			}
			// Movement of starfieldDimDistance or more gives zero or negative brightness.
			points [i].color = starColor [i] * (starfieldDimDistance - points [i].velocity.magnitude) / starfieldDimDistance;
		}
		particleSystem.SetParticles (points, points.Length);
	}
}
