/*
 * Serializable containers for a saved game. GlobalSaveWrapper pairs the new-game options with
 * per-system data. SystemsWrapper maps a string key to a SystemsInfo, and SystemsInfo maps a
 * planet key to an angle filled through SetPlanetsAndAngle. SVector3 keeps a Vector3's components
 * as plain floats.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Level.Enums;
using UnityEngine;

[Serializable]
public class GlobalSaveWrapper
{
    public GameOptionsWrapped NewGameOptions;
    public SystemsWrapper SystemsData;
}

[Serializable]
public class GameOptionsWrapped
{
    public Difficulty SelectedDif;
    public int Opponents;
    public Size SelectedSize;
    public Shape SelectedShape;
    public Richness SelectedRichness;
    public Age SelectedAge;
    public Anomalies SelectedAnomalies;
    public TechLevel SelectedTech;
    public bool RandEvents;
    public bool MasterOfRigel;
    public string GalaxyId;
    public float x, y, z;

    public GameOptionsWrapped(Difficulty difficulty, int opponents, Size size, Shape shape, Richness richness, Age age, Anomalies anomalies,
        TechLevel techLevel, bool randEvents, bool masterOfRigel, string galaxyId)
    {
        this.SelectedDif = difficulty;
        this.Opponents = opponents;
        this.SelectedSize = size;
        this.SelectedShape = shape;
        this.SelectedRichness = richness;
        this.SelectedAge = age;
        this.SelectedAnomalies = anomalies;
        this.SelectedTech = techLevel;
        this.RandEvents = randEvents;
        this.MasterOfRigel = masterOfRigel;
        this.GalaxyId = galaxyId;
        // x, y and z start at 0, 40 and 0 regardless of the arguments, because the constructor has
        // no parameters for them.
        this.x = 0;
        this.y = 40;
        this.z = 0;
    }
}

/// <summary>
/// Holds a Vector3's three components in a serializable struct; no conversion back to Vector3 is
/// defined here.
/// </summary>
[Serializable]
public struct SVector3
{
    public float x, y, z;
    public SVector3(Vector3 vector3)
    {
        this.x = vector3.x;
        this.y = vector3.y;
        this.z = vector3.z;
    }
}

[Serializable]
public class SystemsWrapper
{
    /// <summary>
    /// The parameterless constructor keeps this empty dictionary. The other constructor replaces it
    /// with the caller's own instance, so later changes to that dictionary show up here.
    /// </summary>
    public Dictionary<string, SystemsInfo> SystemInfos = new Dictionary<string, SystemsInfo>();

    public SystemsWrapper(Dictionary<string, SystemsInfo> infos)
    {
        this.SystemInfos = infos;
    }

    public SystemsWrapper()
    {
        
    }
}

/// <summary>
/// Quick and Dirty Dictionary for keep track of systems, 
/// holds the planets of a system and their angles.
/// </summary>
[Serializable]
public class SystemsInfo
{

    public Dictionary<string, float> PlanetsAndPositions = new Dictionary<string,float>();

    public SystemsInfo()
    {
       
    }

    public void SetPlanetsAndAngle(string planet, float angle)
    {
        // Dictionary.Add throws on a planet key that is already present or null, so each planet
        // can be added only once.
        PlanetsAndPositions.Add(planet, angle);
    }
}
