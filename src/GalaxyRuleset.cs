/*
 * A serializable set of galaxy generation parameters whose constructor copies each argument into
 * the public field of the same name.
 */
using System;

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

    /// <summary>
    /// Arguments follow field declaration order, from amount first to minimumDistance last.
    /// </summary>
    public GalaxyRuleset(int amount, float galaxyRadius, float coreDensity, float spinRate, float randomTreshold, float galaxyCoreSize, int numberArms, float minimumDistance)
    {
        this.Amount = amount;
        this.GalaxyRadius = galaxyRadius;
        this.CoreDensity = coreDensity;
        this.SpinRate = spinRate;
        this.RandomTreshold = randomTreshold;
        this.GalaxyCoreSize = galaxyCoreSize;
        this.NumberArms = numberArms;
        this.MinimumDistance = minimumDistance;
    }
}
