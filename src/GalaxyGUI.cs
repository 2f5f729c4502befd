/*
 * Drives the in-game menu: it fades a drop-down panel in and out, sets music and effect volumes,
 * asks before quitting and lists saves in a load panel and a save panel. Manual saves are kept in
 * PlayerPrefs keys SaveBut1 to SaveBut5, each holding name, species, size, shape and file path
 * joined by ';'. ToggleLoad and LoadNamesIn split that string and fill the matching slot objects.
 * FormEntry picks the slot whose input label matches a typed name, and SaveToSlot then writes the
 * wrapper held on TransitionGO for that slot, so FormEntry must run first. The autosave entry
 * picks the newest autosave as GUIManager.ContinueGame does.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class GalaxyGUI : MonoBehaviour {

    public GameObject DropDownMenu;
    public GameObject ConfirmationBox;
    public GameObject LoadMenu;
    public GameObject AutoSaveGO;
    public GameObject SavePanel;
    public float FadeSpeed;
    public GameObject SystemLabel;

    /// <summary>
    /// Fade-in and fade-out flags advanced by Update; ExpandMenuBox sets one and clears the other.
    /// </summary>
    private bool _setAlpha;
    private bool _resetAlpha;

    private UIPanel _dropPanel;
    /// <summary>
    /// Slot chosen by FormEntry; SaveToSlot uses its object name as the PlayerPrefs key and its
    /// Input label as the save name.
    /// </summary>
    public GameObject _saveSlot;
    public List<GameObject> LoadSpots = new List<GameObject>();
    public List<GameObject> SaveSpots = new List<GameObject>();
    /// <summary>
    /// Set true by StartNewGame before leaving for the main menu; being static, it can be read
    /// without a reference to this object.
    /// </summary>
    public static bool NewGameCheck;

	// Use this for initialization
	void Start () {
        _dropPanel = DropDownMenu.GetComponent<UIPanel>();
        // Replaces any Inspector value of SystemLabel with the scene's SystemName object.
        SystemLabel = GameObject.Find("SystemName");
	}
	
	// Update is called once per frame
	void Update () {
	    // Steps are scaled by Time.deltaTime, so with FadeSpeed 2 a full fade takes about half a
	    // second at any frame rate.
	    if(_setAlpha)
        {
            if(_dropPanel.alpha < 1.0f)
            {
                _dropPanel.alpha += Time.deltaTime * FadeSpeed;
            }
            else
            {
                _setAlpha = false;
            }
        }
        if(_resetAlpha)
        {
            if (_dropPanel.alpha > 0.0f)
            {
                _dropPanel.alpha -= Time.deltaTime * FadeSpeed;
            }
            else
            {
                // The menu is deactivated only once fully transparent, so it stays visible while
                // fading out.
                DropDownMenu.SetActive(false);
                _resetAlpha = false;
            }
        }
	}

    public void ExpandMenuBox()
    {
        // The menu's active state decides the toggle: a hidden menu is activated and faded in,
        // while a shown one fades out and Update deactivates it.
        if (!this.DropDownMenu.activeSelf)
        {
            // In system view the system name label is hidden while the menu is open and shown
            // again on close.
            if (GameObject.Find("SystemViewContainer") != null)
            {
                SystemLabel.SetActive(false);
            }
            DropDownMenu.SetActive(true);
            _setAlpha = true;
            _resetAlpha = false;
            // Sliders are refreshed from the stored volumes each time the menu opens.
            Initialize();
        }
        else
        {
            if (GameObject.Find("SystemViewContainer") != null)
            {
                SystemLabel.SetActive(true);
            }
            _resetAlpha = true;
            _setAlpha = false;
        }
    }

    public void StartNewGame()
    {
        NewGameCheck = true;
        GUIManager.Instance.GoBackToMM();
    }
    public void OpenSaveMenu()
    {
        // Open save panel, call save method
        DropDownMenu.SetActive(false);
        LoadMenu.SetActive(false);
        ConfirmationBox.SetActive(false);
        SavePanel.SetActive(true);
        // GameObject.Find only returns active objects, so the save panel is activated before
        // LoadNamesIn looks up its slots.
        LoadNamesIn();
    }

    public void QuitPanels()
    {
        DropDownMenu.SetActive(false);
        LoadMenu.SetActive(false);
        ConfirmationBox.SetActive(false);
        SavePanel.SetActive(false);
    }

    public void Initialize()
    {
        GameObject.Find("SliderMusic").GetComponent<UISlider>().sliderValue = LORConstants.MusicVolume;
        GameObject.Find("SoundEffectSlider").GetComponent<UISlider>().sliderValue = LORConstants.EffectsVolume;
    }

	public void OnSliderMusic()
	{
		// Locating the music source
		float AudioFloat = GameObject.Find("SliderMusic").GetComponent<UISlider>().sliderValue;
		// Music is set on the AudioSource object and effects on the main camera's source; each
		// value is also stored in LORConstants so Initialize can restore the sliders.
		GameObject.Find("AudioSource").GetComponent<AudioSource> ().volume = AudioFloat;
        LORConstants.MusicVolume = AudioFloat;
	}
	
	public void OnSliderEffect()
	{
        float AudioEffect = GameObject.Find("SoundEffectSlider").GetComponent<UISlider>().sliderValue;
	    // Locating the CameraAudio and applying changes to this objects source.
		Camera.main.GetComponent<AudioSource> ().volume = AudioEffect;
        LORConstants.EffectsVolume = AudioEffect;
	}

	public void ShowConfirmation()
	{
		ConfirmationBox.SetActive (true);
		DropDownMenu.SetActive (false);
        // Alpha is reset to 0 so the next ExpandMenuBox fades in from transparent.
        _dropPanel.alpha = 0.0f;
	}

	public void Confirm()
    {
		Application.Quit();
    }

	public void Return()
	{
		ConfirmationBox.SetActive (false);
	}

    public void ToggleLoad()
    {
        DropDownMenu.SetActive(false);
        ConfirmationBox.SetActive(false);
        LoadMenu.SetActive(true);

        // Set up Autosave UI
        SetAutosave();

        // Slots are numbered 1 to 5; the LoadSpots entry named LevelBut{i} shows the data in key
        // SaveBut{i}, or placeholder text when that key is unset.
        for (int i = 1; i <= 5; i++)
        {
            if (PlayerPrefs.HasKey("SaveBut" + i))
            {
                // Get and parse data
                string stringKey = PlayerPrefs.GetString("SaveBut" + i);
                // A stored value with fewer than five parts makes the indexing below throw
                // IndexOutOfRangeException.
                string[] stringData = stringKey.Split(';');
                string saveName = stringData[0];
                string species = stringData[1];
                string sizeInfo = stringData[2];
                string shape = stringData[3];
                string path = stringData[4];

                // Location the child objects
                GameObject slotGO = LoadSpots.Find(x => x.name == "LevelBut" + i);
                slotGO.SetActive(true);
                var slotGOChild = slotGO.FindChild("CustomName");
                slotGOChild.GetComponent<UILabel>().text = saveName;
                var slotGOChildShape = slotGO.FindChild("ShapeLabel");
                slotGOChildShape.GetComponent<UILabel>().text = "Shape : " + shape;
                var slotGOChildSpecies = slotGO.FindChild("SpeciesLabel");
                slotGOChildSpecies.GetComponent<UILabel>().text = "Species : " + species;
                var slotGOChildSize = slotGO.FindChild("SizeLabel");
                slotGOChildSize.GetComponent<UILabel>().text = "Size : " + sizeInfo;
            }
            else
            {
                GameObject slotGO = LoadSpots.Find(x => x.name == "LevelBut" + i);
                slotGO.SetActive(true);
                var slotGOChild = slotGO.FindChild("CustomName");
                slotGOChild.GetComponent<UILabel>().text = "Unused save slot";
                var slotGOChildShape = slotGO.FindChild("ShapeLabel");
                slotGOChildShape.GetComponent<UILabel>().text = "Shape : " + "None";
                var slotGOChildSpecies = slotGO.FindChild("SpeciesLabel");
                slotGOChildSpecies.GetComponent<UILabel>().text = "Species : " + "None";
                var slotGOChildSize = slotGO.FindChild("SizeLabel");
                slotGOChildSize.GetComponent<UILabel>().text = "Size : " + "None";
            }
        }
    }
    
    public void SetAutosave()
    {
        GlobalSaveWrapper wrapper = LoadAutosave();

        // A null wrapper leaves AutoSaveGO in whatever state it already had.
        if (wrapper != null)
        {
            // Set Objects and tie data
            AutoSaveGO.SetActive(true);
            string sizeInfo = wrapper.NewGameOptions.SelectedSize.ToString();
            string shape = wrapper.NewGameOptions.SelectedShape.ToString();
            var sizeLabel = AutoSaveGO.FindChild("SizeLabel");
            string species = "None";
            sizeLabel.GetComponent<UILabel>().text = "Size : " + sizeInfo;
            var shapeLabel = AutoSaveGO.FindChild("ShapeLabel");
            shapeLabel.GetComponent<UILabel>().text = "Shape : " + shape;
        }
    }

    public GlobalSaveWrapper LoadAutosave()
    {
        // Check if path exists, if so load latest save
        if (Directory.Exists(Application.persistentDataPath + "/saves/autosave"))
        {
            DirectoryInfo autoDIR = new DirectoryInfo(Application.persistentDataPath + "/saves/autosave");
            DirectoryInfo[] autoSubDIR = autoDIR.GetDirectories();
            System.DateTime autoCreation = new System.DateTime();
            DirectoryInfo latestSave = autoDIR;

            foreach (DirectoryInfo subDir in autoSubDIR)
            {
                if (subDir.CreationTime > autoCreation && DataPersistance.SaveExists(subDir.FullName + "/AutoGalaxySave.dat"))
                {
                    autoCreation = subDir.CreationTime;
                    latestSave = subDir;
                }

            }

            GlobalSaveWrapper wrapper = DataPersistance.Load(latestSave.FullName + "/AutoGalaxySave.dat");

            return wrapper;
        }

        return null;
    }

    /// <summary>
    /// The '|' characters are removed from each slot's Input label before comparing; the last
    /// matching slot wins, each non-matching slot logs a message, and with no match _saveSlot keeps
    /// its earlier value.
    /// </summary>
    public void FormEntry(string text)
    {
        // Find button by input name
        foreach (GameObject SS in SaveSpots)
        {
            if (SS.FindChild("Input").GetComponentInChildren<UILabel>().text.Replace("|", string.Empty) == text)
            {
                _saveSlot = SS;
            }
            else
            {
                Debug.Log("No save spot by that name");
            }
        }
    }

    /// <summary>
    /// "indexer" is set to 1 on first use and advanced each time its value is used as a suffix.
    /// Example: a new slot named "Alpha" whose folder already exists is saved as "Alpha1", and the
    /// next such clash as "Alpha2".
    /// </summary>
    public void SaveToSlot()
    {
        int saver = 0;
        if (PlayerPrefs.HasKey("indexer"))
        {
            saver = PlayerPrefs.GetInt("indexer");
        }
        else
        {
            PlayerPrefs.SetInt("indexer", 1);
        }
        // Reading again after the branch gives 1 on the first call instead of the 0 that saver
        // started with.
        saver = PlayerPrefs.GetInt("indexer");

        string keyName = _saveSlot.FindChild("Input").FindChild("Label").GetComponent<UILabel>().text;
        string _NewPath = Application.persistentDataPath + "/saves/" + keyName + "/GalaxySave.dat";

        // A suffix is added only when a file already exists at the path and this slot has never
        // been saved; a slot saved before has its old file removed and is written under the typed
        // name.
        if (DataPersistance.SaveExists(_NewPath) && !PlayerPrefs.HasKey(_saveSlot.name))
        {
            _NewPath = Application.persistentDataPath + "/saves/" + keyName + saver + "/GalaxySave.dat";
            keyName = keyName + saver;
            PlayerPrefs.SetInt("indexer", saver + 1);
        }
        else
        {
            if (PlayerPrefs.HasKey(_saveSlot.name))
            {
                // Index 4 of the stored string is the file path this method wrote on the slot's
                // previous save.
                DataPersistance.RemoveSave(PlayerPrefs.GetString(_saveSlot.name).Split(';')[4]);
            }
        }

        string species = "None";
        GalaxyGenerator galaxySave = GameObject.Find("GalaxyCreator").GetComponent<GalaxyGenerator>();
        string sizeDescription = galaxySave.galaxySize.ToString();
        string shape = galaxySave.galaxyShape.ToString();

        // Uses the five-field layout that ToggleLoad and LoadNamesIn split on ';', so a ';' inside
        // the typed name would shift the fields.
        string Key = keyName + ";" + species + ";" + sizeDescription + ";" + shape + ";" + _NewPath; 
        
        PlayerPrefs.SetString(_saveSlot.name, Key);
        DataPersistance.Save(_NewPath, keyName, GameObject.Find("TransitionGO").GetComponent<WrapperHolder>().SaveWrapper);

        LoadNamesIn();

        // Writes the slot and indexer keys to disk now rather than only when the application
        // quits.
        PlayerPrefs.Save();
    }

    public void LoadNamesIn()
    {
        // Unset slots only get their input text reset to "Input name"; their shape, species and
        // size labels keep whatever they showed before.
        for(int i = 1; i <= 5; i++)
        {
            if(PlayerPrefs.HasKey("SaveBut" + i))
            {
                // Get, parse, and load the data into objects
                string stringKey = PlayerPrefs.GetString("SaveBut" + i);
                string[] stringData = stringKey.Split(';');
                string saveName = stringData[0];
                string species = stringData[1];
                string sizeInfo = stringData[2];
                string shape = stringData[3];
                string path = stringData[4];
                GameObject slotGO = GameObject.Find("SaveBut" + i);
                slotGO.FindChild("Input").GetComponentInChildren<UILabel>().text = saveName;
                var slotGOChildShape = slotGO.FindChild("ShapeLabel");
                slotGOChildShape.GetComponent<UILabel>().text = "Shape : " + shape;
                var slotGOChildSpecies = slotGO.FindChild("SpeciesLabel");
                slotGOChildSpecies.GetComponent<UILabel>().text = "Species : " + species;
                var slotGOChildSize = slotGO.FindChild("SizeLabel");
                slotGOChildSize.GetComponent<UILabel>().text = "Size : " + sizeInfo;
            }
            else
            {
                GameObject slotGO = GameObject.Find("SaveBut" + i);
                slotGO.FindChild("Input").GetComponentInChildren<UILabel>().text = "Input name";
            }
        }
    }
}
