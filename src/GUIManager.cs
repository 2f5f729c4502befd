/*
 * Moves the game between the main menu, galaxy view and system view scenes, carrying a
 * GlobalSaveWrapper on a WrapperHolder component of a GameObject named "TransitionGO". The loading
 * methods, LoadGalaxy(path) and ContinueGame, read a save from disk, put it on that holder
 * (creating the object if none is found) and load GalaxyViewScene. The leaving methods,
 * GoBackToMM, LoadSystemView and LoadGalaxy(), take the same wrapper back off the holder. They
 * record the camera position or each planet's orbit angle in it and write it to the fixed autosave
 * file. Those leaving methods expect TransitionGO to be findable in the current scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Assets.Scripts.Galaxy.Planets;
using System;


public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened GUIManager; GalaxyGUI calls GoBackToMM through
    /// it.
    /// </summary>
    public static GUIManager Instance;


    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An existing TransitionGO is reused so only one holder carries the wrapper; the scene switch
    /// comes after the wrapper is in place.
    /// </summary>
    public void LoadGalaxy(string path)
    {
        GlobalSaveWrapper wrapper = DataPersistance.Load(path);
        if (GameObject.Find("TransitionGO"))
        {
            GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper = wrapper;
        }
        else
        {
            GameObject go = new GameObject("TransitionGO");
            go.AddComponent<WrapperHolder>().SaveWrapper = wrapper;
        }

        Application.LoadLevel("GalaxyViewScene");
    }

    public void ContinueGame()
    {
        // Continue from auto save at given path
        DirectoryInfo autoDIR = new DirectoryInfo(Application.persistentDataPath + "/saves/autosave");
        // Requires the autosave folder to exist, since GetDirectories throws
        // DirectoryNotFoundException otherwise; GalaxyGUI.LoadAutosave checks for the folder
        // first.
        DirectoryInfo[] autoSubDIR = autoDIR.GetDirectories();
        // The default DateTime is the minimum value, so any subfolder that holds an autosave is
        // newer. Without one, latestSave stays at the autosave folder itself.
        System.DateTime autoCreation = new System.DateTime();
        DirectoryInfo latestSave = autoDIR;

        // Example: subfolders A (older) and B (newer) both holding AutoGalaxySave.dat give B; a
        // still newer C without the file is skipped.
        foreach (DirectoryInfo subDir in autoSubDIR)
        {
            if (subDir.CreationTime > autoCreation && DataPersistance.SaveExists(subDir.FullName + "/AutoGalaxySave.dat"))
            {
                autoCreation = subDir.CreationTime;
                latestSave = subDir;
            }
        }

        // The file name is appended to the chosen folder. Without a subfolder save this reads
        // persistentDataPath/saves/autosave/AutoGalaxySave.dat, the file the Save calls below
        // write.
        GlobalSaveWrapper wrapper = DataPersistance.Load(latestSave.FullName + "/AutoGalaxySave.dat");
        if (GameObject.Find("TransitionGO"))
        {
            GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper = wrapper;
        }
        else
        {
            GameObject go = new GameObject("TransitionGO");
            go.AddComponent<WrapperHolder>().SaveWrapper = wrapper;
        }

        Application.LoadLevel("GalaxyViewScene");
    }

    /// <summary>
    /// Which branch runs depends on which container object the current scene has; each branch saves
    /// to the autosave file and then loads mainmenu_test.
    /// </summary>
    public void GoBackToMM()
    {
        GlobalSaveWrapper wrapper = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper;

        UnityEngine.Object.Destroy(GameObject.Find("CacheGO"));
        if (GameObject.Find("GalaxyViewContainer") != null)
        {
            // Save gen info & camera position
            GameOptionsWrapped go = GameObject.Find("GalaxyCreator").GetComponent<GalaxyGenerator>().goWrapped;
            wrapper.NewGameOptions = go;
            go.x = Camera.main.transform.position.x;
            go.y = Camera.main.transform.position.y;
            go.z = Camera.main.transform.position.z;

            DataPersistance.Save(Application.persistentDataPath + "/saves/autosave/AutoGalaxySave.dat", wrapper);

            Application.LoadLevel("mainmenu_test");
        }
        if (GameObject.Find("SystemViewContainer") != null)
        {
            Dictionary<string, float> planetsAndAngles = new Dictionary<string, float>();

            Dictionary<string, SystemsInfo> SIDic = new Dictionary<string, SystemsInfo>();

            // Without system data the wrapper gets an empty SystemsWrapper and SIDic stays the new
            // empty dictionary; SystemsData is rebuilt from SIDic before saving either way.
            if (wrapper.SystemsData != null)
            {
                SIDic = wrapper.SystemsData.SystemInfos;
            }
            else
            {
                wrapper.SystemsData = new SystemsWrapper();
            }

            GameOptionsWrapped goSys = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper.NewGameOptions;
            wrapper.NewGameOptions = goSys;

            SystemsInfo systemData = new SystemsInfo();

            // Save angle of each planet
            foreach (KeyValuePair<SystemViewPlanet, string> kvp in InfoBoxControler.Instance.PlanetsAndLabels)
            {
                planetsAndAngles.Add(kvp.Value, kvp.Key.gameObject.GetComponent<SGT_SimpleOrbit>().OrbitAngle);
            }
            systemData.PlanetsAndPositions = planetsAndAngles;

            // The system is stored under the SystemName label's text; saving again with the same
            // text replaces the earlier entry.
            string sysName = GameObject.Find("SystemName").GetComponent<UILabel>().text;

            // Save this single system
            if (SIDic.ContainsKey(sysName))
            {
                SIDic[sysName] = systemData;
            }
            else
            {
                SIDic.Add(sysName, systemData);
            }

            // Rebuilding from SIDic keeps systems saved earlier alongside this one.
            wrapper.SystemsData = new SystemsWrapper(SIDic);

            DataPersistance.Save(Application.persistentDataPath + "/saves/autosave/AutoGalaxySave.dat", wrapper);

            Application.LoadLevel("mainmenu_test");
        }
    }

    /// <summary>
    /// Stores the galaxy generator options and the camera position, then writes the autosave
    /// without loading any scene.
    /// </summary>
    public void LoadSystemView()
    {
        GlobalSaveWrapper wrapper = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper;

        // Save gen info
        GameOptionsWrapped go = GameObject.Find("GalaxyCreator").GetComponent<GalaxyGenerator>().goWrapped;

        wrapper.NewGameOptions = go;
        go.x = Camera.main.transform.position.x;
        go.y = Camera.main.transform.position.y;
        go.z = Camera.main.transform.position.z;

        DataPersistance.Save(Application.persistentDataPath + "/saves/autosave/AutoGalaxySave.dat", wrapper);
    }

    /// <summary>
    /// Saves planet angles as the system-view branch of GoBackToMM does, but returns to
    /// GalaxyViewScene instead of the main menu.
    /// </summary>
    public void LoadGalaxy()
    {
        GlobalSaveWrapper wrapper = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper;

        Dictionary<string, float> planetsAndAngles = new Dictionary<string, float>();

        // Grab existing dictionary if any
        Dictionary<string, SystemsInfo> SIDic = new Dictionary<string, SystemsInfo>();

        if (wrapper.SystemsData != null)
        {
            SIDic = wrapper.SystemsData.SystemInfos;
        }
        else
        {
            wrapper.SystemsData = new SystemsWrapper();
        }

        GameOptionsWrapped goSys = GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper.NewGameOptions;
        wrapper.NewGameOptions = goSys;

        SystemsInfo systemData = new SystemsInfo();

        // Save angle of each planet
        foreach (KeyValuePair<SystemViewPlanet, string> kvp in InfoBoxControler.Instance.PlanetsAndLabels)
        {
            planetsAndAngles.Add(kvp.Value, kvp.Key.gameObject.GetComponent<SGT_SimpleOrbit>().OrbitAngle);
        }
        systemData.PlanetsAndPositions = planetsAndAngles;

        string sysName = GameObject.Find("SystemName").GetComponent<UILabel>().text;

        // Save this single system
        if (SIDic.ContainsKey(sysName))
        {
            SIDic[sysName] = systemData;
        }
        else
        {
            SIDic.Add(sysName, systemData);
        }

        wrapper.SystemsData = new SystemsWrapper(SIDic);

        DataPersistance.Save(Application.persistentDataPath + "/saves/autosave/AutoGalaxySave.dat", wrapper);

        Application.LoadLevel("GalaxyViewScene");

    }

}
