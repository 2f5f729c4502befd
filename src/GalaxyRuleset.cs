using System;

/// <summary>
/// Galaxy generation settings. The constructor arguments fill the fields in the order they are
/// declared.
/// </summary>
[Serializable]
public class GalaxyRuleset
{
    public int Amount;
    public float GalaxyRadius;
    public float CoreDensity;
    public float SpinRate;
    public float RandomTreshold;
    public float GalaxyCoreSize;
    public int NumberArms;
    public float MinimumDistance;

    public GalaxyRuleset(int amo, float gRad, float crD, float spR, float rTr, float gCS, int nmA, float minD)
    {
        this.Amount = amo;
        this.GalaxyRadius = gRad;
        this.CoreDensity = crD;
        this.SpinRate = spR;
        this.RandomTreshold = rTr;
        this.GalaxyCoreSize = gCS;
        this.NumberArms = nmA;
        this.MinimumDistance = minD;
    }
}
