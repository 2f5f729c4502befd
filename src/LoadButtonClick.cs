/*
 * Handles a click on a load-menu button and picks the save to open from the button's GameObject
 * name. Each LevelBut name from 1 to 5 reads the matching SaveBut PlayerPrefs entry, takes its
 * fifth field as a path and passes it to GUIManager.Instance.LoadGalaxy. AutoSaveButton calls
 * GUIManager.Instance.ContinueGame instead. Any other name only logs.
 */
using UnityEngine;
using System;

public class LoadButtonClick : MonoBehaviour
{
    /// <summary>
    /// The branch is chosen only by the GameObject's name, so renaming a button in the scene makes
    /// its click do nothing.
    /// </summary>
    void OnClick() 
    {
        Debug.Log(this.gameObject.name);

        if (this.gameObject.name == "LevelBut1")
        {
			
        	// The slot string is semicolon-separated as name;species;size;shape;path, so index 4
        	// is the save path; an unused slot's missing key yields an empty string and no load.
        	string tButVal = PlayerPrefs.GetString("SaveBut1");
        	string[] arr = tButVal.Split(';');
        	if (arr.Length < 5) return;
        	string tpath = arr[4];
            GUIManager.Instance.LoadGalaxy(tpath);
        }

        else if (this.gameObject.name == "LevelBut2")
        {
        	string tButVal = PlayerPrefs.GetString("SaveBut2");
        	string[] arr = tButVal.Split(';');
        	// Same guard as slot 1: fewer than five fields means there is no path, so the click is
        	// ignored.
        	if (arr.Length < 5) return;
        	string tpath = arr[4];
            GUIManager.Instance.LoadGalaxy(tpath);
        }

        else if (this.gameObject.name == "LevelBut3")
        {
        	string tButVal = PlayerPrefs.GetString("SaveBut3");
        	string[] arr = tButVal.Split(';');
        	if (arr.Length < 5) return;
        	string tpath = arr[4];
            GUIManager.Instance.LoadGalaxy(tpath);
        }

        else if (this.gameObject.name == "LevelBut4")
        {
        	string tButVal = PlayerPrefs.GetString("SaveBut4");
        	string[] arr = tButVal.Split(';');
        	if (arr.Length < 5) return;
        	string tpath = arr[4];
            GUIManager.Instance.LoadGalaxy(tpath);
        }

        else if (this.gameObject.name == "LevelBut5")
        {
        	string tButVal = PlayerPrefs.GetString("SaveBut5");
        	string[] arr = tButVal.Split(';');
        	if (arr.Length < 5) return;
        	string tpath = arr[4];
            GUIManager.Instance.LoadGalaxy(tpath);
        }

        else if (this.gameObject.name == "AutoSaveButton")
        {
            GUIManager.Instance.ContinueGame();
        }

    }
}
