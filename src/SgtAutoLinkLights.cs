using UnityEngine;
using System.Collections.Generic;

/// <summary>This component allows for automatical assignment of lights to cloudsphere/atmosphere components on the same GameObject.</summary>
[ExecuteInEditMode]
[AddComponentMenu("Space Graphics Toolkit/SGT Auto Link Lights")]
public class SgtAutoLinkLights : MonoBehaviour
{
	/// <summary>This allows you to find all lights containing this string.</summary>
	public string LightName;

	/// <summary>This allows you to find all lights with this tag.</summary>
	public string LightTag;

	/// <summary>The layers of the lights you want to find.</summary>
	public LayerMask LightLayer = -1;

	/// <summary>Cached lights currently effecting this CloudSphere.</summary>
	public List<Light> Lights = new List<Light>();

	[System.NonSerialized]
	private SgtCloudsphere cloudsphere;

	[System.NonSerialized]
	private SgtAtmosphere atmosphere;

	[System.NonSerialized]
	private SgtJovian jovian;

	[System.NonSerialized]
	private SgtRing ring;

	[System.NonSerialized]
	private SgtBelt belt;

	protected virtual void Update()
	{
		// The list is rebuilt every frame, including in the editor.
		FindLights();

		if (cloudsphere == null) cloudsphere = GetComponent<SgtCloudsphere>();
		if (atmosphere == null) atmosphere = GetComponent<SgtAtmosphere>();
		if (jovian     == null) jovian     = GetComponent<SgtJovian>();
		if (ring       == null) ring       = GetComponent<SgtRing>();
		if (belt       == null) belt       = GetComponent<SgtBelt>();
		// Every found component gets this same List instance, not a copy, so all of them see each
		// frame's rebuild.
		if (cloudsphere != null) cloudsphere.Lights = Lights;
		if (atmosphere  != null) atmosphere .Lights = Lights;
		if (jovian      != null) jovian     .Lights = Lights;
		if (ring        != null) ring       .Lights = Lights;
		if (belt        != null) belt       .Lights = Lights;
	}

	private void FindLights()
	{
		Lights.Clear();
		Lights.AddRange(Light.GetLights(LightType.Directional, (int)LightLayer));
		Lights.AddRange(Light.GetLights(LightType.Point      , (int)LightLayer));

		// This is a substring match on the light's name, not an exact match.
		if (string.IsNullOrEmpty(LightName) == false)
		{
			Lights.RemoveAll(l => l.name.Contains(LightName) == false);
		}

		// -1 selects every layer, so the filter is skipped in that case.
		if (LightLayer != -1)
		{
			Lights.RemoveAll(l => (LightLayer.value & (1 << l.gameObject.layer)) == 0);
		}

		if (string.IsNullOrEmpty(LightTag) == false)
		{
			// Filters are applied in order: type, then name, then layer, then tag. A light must
			// pass all of them.
			Lights.RemoveAll(l => l.tag != LightTag);
		}
	}
}
