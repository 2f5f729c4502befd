// Stand-in for the space graphics components that src/ uses: the simple orbit moves its object
// for real; the others only hold their fields. Nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

/// <summary>While Orbit is set, OrbitAngle advances 360 degrees per OrbitPeriod, and the object sits at OrbitDistance on that angle.</summary>
public class SGT_SimpleOrbit : MonoBehaviour
{
    public bool Orbit;
    public float OrbitAngle;
    public float OrbitDistance;
    public float OrbitPeriod = 10f;

    void Update()
    {
        if (Orbit && OrbitPeriod != 0f) OrbitAngle = Mathf.Repeat(OrbitAngle + 360f * Time.deltaTime / OrbitPeriod, 360f);
        float a = OrbitAngle * Mathf.Deg2Rad;
        transform.localPosition = new Vector3(Mathf.Cos(a) * OrbitDistance, 0f, Mathf.Sin(a) * OrbitDistance);
    }
}

public class SGT_Planet : MonoBehaviour { public float SurfaceRadius = 1f; }
public class SGT_AsteroidRing : MonoBehaviour { public float RingRadius; }
public class SGT_Thruster : MonoBehaviour { public float ThrusterThrottle; }
public class SgtCloudsphere : MonoBehaviour { public List<Light> Lights; }
public class SgtAtmosphere : MonoBehaviour { public List<Light> Lights; }
public class SgtJovian : MonoBehaviour { public List<Light> Lights; }
public class SgtRing : MonoBehaviour { public List<Light> Lights; }
public class SgtBelt : MonoBehaviour { public List<Light> Lights; }
