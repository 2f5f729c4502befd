/*
 * Drives the main menu: it shows and hides the menu's panels, fills the load screen from the
 * PlayerPrefs save slots and the newest autosave folder, and holds the new-game options the player
 * cycles through. Awake sets default options, checks for an autosave, parses the galaxy_ruleset
 * resource and fills the options panel from the live screen and quality settings. ShapeButton
 * needs that parsed ruleset to decide whether the current size allows a spiral. Each option button
 * steps forward on mouseID -1 and back on -2, wrapping at both ends, then updates its label and
 * icon through GameObject.Find. NewGameStart packs the choices into a GameOptionsWrapped on a
 * TransitionGO object and loads GalaxyViewScene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MainMenuGUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever instance woke last.
    /// </summary>
    public static MainMenuGUI Instance;
    public GameObject MainMenuElements;
    public GameObject NewGameWindow;
    public GameObject CreditsPanel;
    public GameObject ContGreyed;
    public GameObject LoadGreyed;
    public GameObject OptionsGO;
    public GameObject LoadScreenGO;
    public GameObject AutoSaveGO;

    /// <summary>
    /// Looked up once by the name Continue and then cached. GameObject.Find skips inactive objects,
    /// so it could not find the button again after CheckForSaves hides it.
    /// </summary>
    GameObject _contButton;
    GameObject _loadGameButton;
    /// <summary>
    /// Must hold objects named LevelBut1 to LevelBut5. ToggleLoadingScreen finds each slot by that
    /// name and calls SetActive on it, so a missing one throws.
    /// </summary>
    public List<GameObject> SaveSlots = new List<GameObject>();
    
    /// <summary>
    /// Set to MainMenu in Awake and ResetToMainMenu, NewGame in NewGameClick and Options in
    /// OptionToggle.
    /// </summary>
    public GUIStates CurentState;
    public Texture2D CursorTexture;
    public AudioSource MainSource;
    
    /// <summary>
    /// The current new-game choices. Awake and Reset set the same defaults, and NewGameStart hands
    /// these values to GameOptionsWrapped.
    /// </summary>
    Difficulty _selectedDif;
    /// <summary>
    /// OpponentsButton keeps this between 2 and 12 inclusive, wrapping at either end.
    /// </summary>
    private int _opponents;
    private Size _selectedSize;
    private Shape _selectedShape;
    private Richness _selectedRichness;
    private Age _selectedAge;
    private Anomalies _selectedAnom;
    private TechLevel _selectedTech;
    /// <summary>
    /// ShapeButton reads Galaxy, then the size's enum name, then Spiral as a bool to decide whether
    /// that size allows the Spiral shape.
    /// </summary>
    private SimpleJSON.JSONNode _galaxyRuleSet;

    public void Awake()
    {
    	Instance = this;
        CurentState = GUIStates.MainMenu;
        this.CheckForSaves();
        this._selectedDif = Difficulty.Easy;
        this._opponents = 6;
        this._selectedSize = Size.Medium;
        this._selectedShape = Shape.Cluster;
        this._selectedRichness = Richness.Average;
        this._selectedAge = Age.Average;
        this._selectedAnom = Anomalies.Few;
        this._selectedTech = TechLevel.Dawn;
        Cursor.SetCursor(this.CursorTexture, Vector2.zero, CursorMode.Auto);
        this.MainSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();
		// Resources.Load returns null when the asset is missing, and calling ToString on null then
		// throws. Awake would stop here, before the options panel is filled.
		this._galaxyRuleSet = SimpleJSON.JSONNode.Parse(Resources.Load("galaxy_ruleset").ToString());
        this.SetOptionsToCurent();
		
		// When GalaxyGUI.NewGameCheck is set, the menu opens straight onto the new-game window.
		if(GalaxyGUI.NewGameCheck)
			NewGameClick();
        
    }

    /// <summary>
    /// Shows Continue and hides its greyed copy when persistentDataPath/saves/autosave exists, and
    /// does the reverse otherwise. Only the folder is checked, not whether it holds a save file.
    /// </summary>
    public void CheckForSaves()
    {
        if (Directory.Exists(Application.persistentDataPath + @"/saves/autosave"))
        {
            if (this._contButton == null) this._contButton = GameObject.Find("Continue");
            this._contButton.SetActive(true);
            this.ContGreyed.SetActive(false);
        }
        else
        {
            if (this._contButton == null) this._contButton = GameObject.Find("Continue");
            this._contButton.SetActive(false);
            this.ContGreyed.SetActive(true);
        }
    }

    public void NewGameClick()
    {
        MainMenuElements.SetActive(false);
        NewGameWindow.SetActive(true);
        CreditsPanel.SetActive(false);
        CurentState = GUIStates.NewGame;
        // NewGameWindow is activated above before this lookup, because GameObject.Find does not
        // see inactive objects. A fresh seed replaces the label text each time the window opens,
        // and NewGameStart later reads that text.
        GameObject.Find("SeedInput").FindChild("Label").GetComponent<UILabel>().text = LORConstants.GetRandomSeed(7);
    }

    public void ResetToMainMenu()
    {
        MainMenuElements.SetActive(true);
        NewGameWindow.SetActive(false);
        OptionsGO.SetActive(false);
        CreditsPanel.SetActive(true);
        LoadScreenGO.SetActive(false);
       
        // Rechecks the autosave folder so the Continue button reflects saves made while the menu
        // was away.
        CheckForSaves();
        CurentState = GUIStates.MainMenu;
    }

    /// <summary>
    /// Opens the load screen and sets up all five slot buttons. A slot with a SaveBut key shows its
    /// name, species, size and shape fields; a slot without one shows "Unused save slot" and None
    /// labels. Both branches activate the slot, so all five are always visible.
    /// </summary>
    public void ToggleLoadingScreen()
    {
        MainMenuElements.SetActive(false);
        LoadScreenGO.SetActive(true);
        CreditsPanel.SetActive(false);
        SetAutosave();

        for (int i = 1; i <= 5; i++)
        {
            if (PlayerPrefs.HasKey("SaveBut" + i))
            {
                string tBut = PlayerPrefs.GetString("SaveBut" + i);
                // The fields are read without a length check, so a stored value with fewer than
                // five semicolon-separated parts throws here.
                string[] components = tBut.Split(';');

                string tname = components[0];
                string tspec = components[1];
                string tsize = components[2];
                string tshape = components[3];
                string tpath = components[4];

                GameObject tGO = SaveSlots.Find(x => x.name == "LevelBut" + i);
                tGO.SetActive(true);
                
                tGO.FindChild("CustomName").GetComponent<UILabel>().text = tname;
                tGO.FindChild("ShapeLabel").GetComponent<UILabel>().text = "Shape : "+tshape;
                tGO.FindChild("SpeciesLabel").GetComponent<UILabel>().text = "Species : "+tspec;
                tGO.FindChild("SizeLabel").GetComponent<UILabel>().text = "Size : "+tsize;

            }
            else
            {
                GameObject tGO = SaveSlots.Find(x => x.name == "LevelBut" + i);
                tGO.SetActive(true);
           
                tGO.FindChild("CustomName").GetComponent<UILabel>().text = "Unused save slot";
                tGO.FindChild("ShapeLabel").GetComponent<UILabel>().text = "Shape : None";
                tGO.FindChild("SpeciesLabel").GetComponent<UILabel>().text = "Species : None";
                tGO.FindChild("SizeLabel").GetComponent<UILabel>().text = "Size : None";
            }
        }
    }

    /// <summary>
    /// Fills the autosave button's size and shape labels from the newest autosave's new-game
    /// options. When LoadAutosave returns null, AutoSaveGO is left as it was, not hidden.
    /// </summary>
    public void SetAutosave()
    {

        GlobalSaveWrapper tAutoWrapper = LoadAutosave();

        if(tAutoWrapper != null)
        {
            AutoSaveGO.SetActive(true);

            string tSize = tAutoWrapper.NewGameOptions.SelectedSize.ToString();
            string tShape = tAutoWrapper.NewGameOptions.SelectedShape.ToString();
            string tSpec = "None";

            AutoSaveGO.FindChild("SizeLabel").GetComponent<UILabel>().text = "Size : " + tSize;
            AutoSaveGO.FindChild("ShapeLabel").GetComponent<UILabel>().text = "Shape : " + tShape;
            
        } 
    }


    /// <summary>
    /// Returns the save from the newest subfolder of saves/autosave that holds AutoGalaxySave.dat,
    /// judged by folder creation time. Returns null only when the autosave folder itself does not
    /// exist.
    /// </summary>
    public GlobalSaveWrapper LoadAutosave()
    {
        if (Directory.Exists(Application.persistentDataPath + @"/saves/autosave"))
        {
            DirectoryInfo tSavesDir = new DirectoryInfo(Application.persistentDataPath + @"/saves/autosave");

            DirectoryInfo[] tSaveChildren = tSavesDir.GetDirectories();

            // Starts at DateTime's minimum, so any folder that holds an autosave is newer and
            // replaces it; this keeps the newest such folder.
            DateTime tNewestSaveDate = new DateTime();

            // Stays the autosave folder itself when no subfolder holds an autosave.
            DirectoryInfo tNewestSave = tSavesDir;

            foreach (DirectoryInfo save in tSaveChildren)
            {
                // Say one folder created at 10:00 and another at 11:00 both hold the file. The
                // 10:00 folder beats the minimum date, then 11:00 beats 10:00, so 11:00 is kept. A
                // newer folder without the file is skipped, and on equal times the folder listed
                // first stays.
                if (save.CreationTime > tNewestSaveDate && DataPersistance.SaveExists(save.FullName + @"/AutoGalaxySave.dat"))
                {
                    tNewestSaveDate = save.CreationTime;
                    tNewestSave = save;
                }
            }

            // The file name is appended to the chosen folder's full path, so the autosave folder
            // gives saves/autosave/AutoGalaxySave.dat.
            GlobalSaveWrapper tWrapper = DataPersistance.Load(tNewestSave.FullName + @"/AutoGalaxySave.dat");

            return tWrapper;
        }

        return null;
    }
	
	public void QuitGame()
	{
		Debug.Log("Quiting the game");
		// Application.Quit has no effect in the editor, so only the log line shows there.
		Application.Quit();
	}

	#region INPUT HANDLERS
	/// <summary>
	/// mouseID -1 steps to the next difficulty and -2 to the previous one; any other ID changes
	/// nothing but still refreshes the icon. The enum is stepped by its integer value. The down
	/// branch stops at value 0 and the up wrap returns to Beginner, so Beginner is expected to be
	/// value 0.
	/// </summary>
	public void DifficultyButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedDif != Difficulty.Mode_1996)
			{
				this._selectedDif += 1;
				Debug.Log(this._selectedDif.ToString());
				GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = this._selectedDif.ToString();
				// Mode_1996 shows the label "1996 Mode" instead of its enum name.
				if(this._selectedDif == Difficulty.Mode_1996)
				{
					GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = "1996 Mode";
				}
			}
			else
			{
				this._selectedDif = Difficulty.Beginner;
				GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = this._selectedDif.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedDif != 0)
			{
				this._selectedDif -= 1;
				Debug.Log(this._selectedDif.ToString());
				GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = this._selectedDif.ToString();
			}
			else
			{
				this._selectedDif = Difficulty.Mode_1996;
				GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = "1996 Mode";
			}
		}
		
		// The icon name is difficulty_ plus the lowercase enum name, so Easy gives difficulty_easy
		// and Mode_1996 gives difficulty_mode_1996.
		GameObject.Find("DifficultyFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "difficulty_" + this._selectedDif.ToString().ToLower();
	}
	
	public void OpponentsButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._opponents < 12)
			{
				this._opponents += 1;
				GameObject.Find("OpponentsButton").GetComponentInChildren<UILabel>().text = this._opponents.ToString();
			}
			else
			{
				this._opponents = 2;
				GameObject.Find("OpponentsButton").GetComponentInChildren<UILabel>().text = this._opponents.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._opponents > 2)
			{
				this._opponents -= 1;
				GameObject.Find("OpponentsButton").GetComponentInChildren<UILabel>().text = this._opponents.ToString();
			}
			else
			{
				this._opponents = 12;
				GameObject.Find("OpponentsButton").GetComponentInChildren<UILabel>().text = this._opponents.ToString();
			}
		}
		
		// The icon name is opponents_ plus the count, for example opponents_7.
		GameObject.Find("OpponentsFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "opponents_" + this._opponents.ToString();
	}
	
	public void SizeButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedSize != Size.Legendary)
			{
				this._selectedSize += 1;
				GameObject.Find("SizeButton").GetComponentInChildren<UILabel>().text = this._selectedSize.ToString();
			}
			else
			{
				this._selectedSize = Size.Tiny;
				GameObject.Find("SizeButton").GetComponentInChildren<UILabel>().text = this._selectedSize.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedSize != 0)
			{
				this._selectedSize -= 1;
				GameObject.Find("SizeButton").GetComponentInChildren<UILabel>().text = this._selectedSize.ToString();
			}
			else
			{
				this._selectedSize = Size.Legendary;
				GameObject.Find("SizeButton").GetComponentInChildren<UILabel>().text = this._selectedSize.ToString();
			}
		}
		
		// Sizes ordered before Medium force the Cluster shape and refresh its label and icon, so a
		// spiral choice cannot stay after shrinking the galaxy. Growing the size leaves the shape
		// as it is.
		if(this._selectedSize < Size.Medium)
		{
			this._selectedShape = Shape.Cluster;
			GameObject.Find("ShapeButton").GetComponentInChildren<UILabel>().text = this._selectedShape.ToString().Replace("_", " ");
			GameObject.Find("ShapeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "shape_"+this._selectedShape.ToString().ToLower();
		}
		
		// The size icon pairs the size with a fixed shape word for that size, not with the
		// selected shape.
		SetSizeButtonIcon(this._selectedSize);
	}
	
	/// <summary>
	/// Only Cluster and Spiral are reachable here, and Spiral only when the ruleset allows it for
	/// the current size. From the shape with value 0, -1 moves to Spiral when allowed; from any
	/// other shape, -1 returns to Cluster. -2 from Spiral gives Cluster, and from anything else it
	/// gives Spiral when allowed. When the size disallows spiral, both directions end on Cluster.
	/// </summary>
	public void ShapeButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedShape == 0)
			{
				if(this._galaxyRuleSet["Galaxy"][this._selectedSize.ToString()]["Spiral"].AsBool)
				{
					this._selectedShape = Shape.Spiral;
				}
				else
				{
					this._selectedShape = Shape.Cluster;
				}
			}
			else
			{
				this._selectedShape = Shape.Cluster;
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedShape == Shape.Spiral)
			{
				this._selectedShape = Shape.Cluster;
			}
			else
			{
				if(this._galaxyRuleSet["Galaxy"][this._selectedSize.ToString()]["Spiral"].AsBool)
				{
					this._selectedShape = Shape.Spiral;
				}
				else
				{
					this._selectedShape = Shape.Cluster;
				}
			}
		}
		Debug.Log("I'm here now");
		// Underscores become spaces in the label. The icon is shape_ plus the lowercase name, for
		// example shape_cluster.
		GameObject.Find("ShapeButton").GetComponentInChildren<UILabel>().text = this._selectedShape.ToString().Replace("_"," ");
		GameObject.Find("ShapeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "shape_"+this._selectedShape.ToString().ToLower();
	}
	
	/// <summary>
	/// Cycles Poor to Rich with the same wrap as the other option buttons, so Poor is expected to
	/// be value 0. The icon is mineral_ plus the lowercase name.
	/// </summary>
	public void RichnessButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedRichness != Richness.Rich)
			{
				this._selectedRichness += 1;
				GameObject.Find("RichnessButton").GetComponentInChildren<UILabel>().text = this._selectedRichness.ToString();
			}
			else
			{
				this._selectedRichness = Richness.Poor;
				GameObject.Find("RichnessButton").GetComponentInChildren<UILabel>().text = this._selectedRichness.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedRichness != 0)
			{
				this._selectedRichness -= 1;
				GameObject.Find("RichnessButton").GetComponentInChildren<UILabel>().text = this._selectedRichness.ToString();
			}
			else
			{
				this._selectedRichness = Richness.Rich;
				GameObject.Find("RichnessButton").GetComponentInChildren<UILabel>().text = this._selectedRichness.ToString();
			}
		}
		
		GameObject.Find("MineralsFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "mineral_" + this._selectedRichness.ToString().ToLower();
	}
	
	/// <summary>
	/// Cycles Young to Old, wrapping at both ends. The icon is stars_ plus the lowercase name, for
	/// example stars_average.
	/// </summary>
	public void AgeButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedAge != Age.Old)
			{
				this._selectedAge += 1;
				GameObject.Find("AgeButton").GetComponentInChildren<UILabel>().text = this._selectedAge.ToString();
			}
			else
			{
				this._selectedAge = Age.Young;
				GameObject.Find("AgeButton").GetComponentInChildren<UILabel>().text = this._selectedAge.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedAge != 0)
			{
				this._selectedAge -= 1;
				GameObject.Find("AgeButton").GetComponentInChildren<UILabel>().text = this._selectedAge.ToString();
			}
			else
			{
				this._selectedAge = Age.Old;
				GameObject.Find("AgeButton").GetComponentInChildren<UILabel>().text = this._selectedAge.ToString();
			}
		}
		
		GameObject.Find("AgeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "stars_" + this._selectedAge.ToString().ToLower();
	}
	
	/// <summary>
	/// Cycles Few to Many, wrapping at both ends. The down branch stops at value 0 but wraps up to
	/// Few, so Few is expected to be value 0.
	/// </summary>
	public void AnomaliesButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedAnom != Anomalies.Many)
			{
				this._selectedAnom += 1;
				GameObject.Find("AnomaliesButton").GetComponentInChildren<UILabel>().text = this._selectedAnom.ToString();
			}
			else
			{
				this._selectedAnom = Anomalies.Few;
				GameObject.Find("AnomaliesButton").GetComponentInChildren<UILabel>().text = this._selectedAnom.ToString();
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedAnom != 0)
			{
				this._selectedAnom -= 1;
				GameObject.Find("AnomaliesButton").GetComponentInChildren<UILabel>().text = this._selectedAnom.ToString();
			}
			else
			{
				this._selectedAnom = Anomalies.Many;
				GameObject.Find("AnomaliesButton").GetComponentInChildren<UILabel>().text = this._selectedAnom.ToString();
			}
		}
		
		GameObject.Find("AnomaliesFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "anomaly_" + this._selectedAnom.ToString().ToLower();
	}
	
	/// <summary>
	/// Cycles Dawn to Lived_in_Galaxy. Lived_in_Galaxy shows as "Lived in Galaxy" in the label, and
	/// its icon is civ_lived_in_galaxy.
	/// </summary>
	public void TechButton(int mouseID)
	{
		if(mouseID == -1)
		{
			if(this._selectedTech != TechLevel.Lived_in_Galaxy)
			{
				this._selectedTech += 1;
				GameObject.Find("TechButton").GetComponentInChildren<UILabel>().text = this._selectedTech.ToString().Replace("_", " ");
			}
			else
			{
				this._selectedTech = TechLevel.Dawn;
				GameObject.Find("TechButton").GetComponentInChildren<UILabel>().text = this._selectedTech.ToString().Replace("_", " ");
			}
		}
		else if( mouseID == -2)
		{
			if(this._selectedTech != 0)
			{
				this._selectedTech -= 1;
				GameObject.Find("TechButton").GetComponentInChildren<UILabel>().text = this._selectedTech.ToString().Replace("_", " ");
			}
			else
			{
				this._selectedTech = TechLevel.Lived_in_Galaxy;
				GameObject.Find("TechButton").GetComponentInChildren<UILabel>().text = this._selectedTech.ToString().Replace("_", " ");
			}
		}
		
		GameObject.Find("TechFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "civ_" + this._selectedTech.ToString().ToLower();
	}
	
	/// <summary>
	/// Builds the size icon from the lowercase size and a shape word fixed per size: Large gives
	/// large_spiral and Medium gives medium_cluster. A size missing from this list leaves the word
	/// empty, giving a name that ends in an underscore.
	/// </summary>
	private void SetSizeButtonIcon(Size size)
	{
		string tShape = string.Empty;
		
		if(size == Size.Tiny)
			tShape = "cluster";
		if(size == Size.Small)
			tShape = "cluster";
		if(size == Size.Medium)
			tShape = "cluster";
		if(size == Size.Large)
			tShape = "spiral";
		if(size == Size.Huge)
			tShape = "spiral";
		if(size == Size.Gigantic)
			tShape = "cluster";
		if(size == Size.Legendary)
			tShape = "spiral";
			
		GameObject.Find("SizeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = this._selectedSize.ToString().ToLower()+"_"+tShape;
	}
	#endregion
	
	/// <summary>
	/// Restores the defaults Awake sets and rewrites every label and icon to match. This size icon
	/// uses the selected shape with any barred_ prefix removed, not the per-size word; with the
	/// defaults Medium and Cluster, both give medium_cluster.
	/// </summary>
	public void Reset()
	{
		this._selectedDif = Difficulty.Easy;
		this._opponents = 6;
		this._selectedSize = Size.Medium;
		this._selectedShape = Shape.Cluster;
		this._selectedRichness = Richness.Average;
		this._selectedAge = Age.Average;
		this._selectedAnom = Anomalies.Few;
		this._selectedTech = TechLevel.Dawn;
		
		GameObject.Find("DifficultyButton").GetComponentInChildren<UILabel>().text = this._selectedDif.ToString();
		GameObject.Find("OpponentsButton").GetComponentInChildren<UILabel>().text = this._opponents.ToString();
		GameObject.Find("SizeButton").GetComponentInChildren<UILabel>().text = this._selectedSize.ToString();
		GameObject.Find("ShapeButton").GetComponentInChildren<UILabel>().text = this._selectedShape.ToString().Replace("_", " ");
		GameObject.Find("RichnessButton").GetComponentInChildren<UILabel>().text = this._selectedRichness.ToString();
		GameObject.Find("AgeButton").GetComponentInChildren<UILabel>().text = this._selectedAge.ToString();
		GameObject.Find("AnomaliesButton").GetComponentInChildren<UILabel>().text = this._selectedAnom.ToString();
		GameObject.Find("TechButton").GetComponentInChildren<UILabel>().text = this._selectedTech.ToString().Replace("_", " ");
		
		GameObject.Find("ShapeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "shape_"+this._selectedShape.ToString().ToLower();
		GameObject.Find("SizeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = this._selectedSize.ToString().ToLower()+"_"+this._selectedShape.ToString().ToLower().Replace("barred_", string.Empty);
		GameObject.Find("AnomaliesFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "anomaly_"+this._selectedAnom.ToString().ToLower();
		GameObject.Find("AgeFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "stars_" + this._selectedAge.ToString().ToLower();
		GameObject.Find("TechFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "civ_"+this._selectedTech.ToString().ToLower();
		GameObject.Find("MineralsFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "mineral_" + this._selectedRichness.ToString().ToLower();
		GameObject.Find("OpponentsFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "opponents_" + this._opponents.ToString();
		GameObject.Find("DifficultyFrameFull").FindChild("Icon").GetComponent<UISprite>().spriteName = "difficulty_" + this._selectedDif.ToString().ToLower();
	}
	
	/// <summary>
	/// Fills the options panel from the live screen, quality and audio settings. Any exception,
	/// such as a missing child object, is caught and logged, and every control after the failing
	/// one stays unset.
	/// </summary>
	public void SetOptionsToCurent()
    {
        try
        {
			Resolution[] supportedResolutions;
			
			List<string> resString;

            supportedResolutions = Screen.resolutions;
			
			resString = new List<string>();
			
			foreach(var res in supportedResolutions)
			{
				string stringWidth = res.width.ToString();
				string stringHeight = res.height.ToString();
				
				// Entries look like 1920x1080. AcceptOptions splits the chosen entry on x to read
				// it back, so both sides must keep this format.
				string resultanType = stringWidth + "x" + stringHeight;
				
				resString.Add(resultanType);
			}
			
			OptionsGO.FindChild("DropDownRES").GetComponentInChildren<UIPopupList>().items = resString;
			
			string corentResolution = Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height.ToString();
			
			OptionsGO.FindChild("DropDownRES").GetComponentInChildren<UIPopupList>().selection = corentResolution;
			
            string displayModeResult = Screen.fullScreen ? "Fullscreen" : "Window";
			
			OptionsGO.FindChild("DropDownDPM").GetComponentInChildren<UIPopupList>().selection = displayModeResult;

            bool tVsyncResult = QualitySettings.vSyncCount > 0;

            OptionsGO.FindChild("VSyncCB").GetComponent<UICheckbox>().isChecked = tVsyncResult;
			
			string aaResult = QualitySettings.antiAliasing.ToString();
			// Anti-aliasing shows as x plus the sample count, for example x4; AcceptOptions strips
			// the x before parsing.
			OptionsGO.FindChild("DropDownAA").GetComponentInChildren<UIPopupList>().selection = "x" + aaResult;

            string filteringResult = QualitySettings.anisotropicFiltering == AnisotropicFiltering.Enable ? "Anisotropic" : "Disabled";
			OptionsGO.FindChild("TextureFilteringDD").GetComponentInChildren<UIPopupList>().selection = filteringResult;

            OptionsGO.FindChild("SliderMusic").GetComponent<UISlider>().sliderValue = Camera.main.audio.volume;
			
			string refreshResult = Screen.currentResolution.refreshRate.ToString();
			
			// Refresh rate shows as the number plus Hz, for example 60Hz; AcceptOptions removes Hz
			// before parsing.
			OptionsGO.FindChild("RefreshrateDD").GetComponentInChildren<UIPopupList>().selection = refreshResult + "Hz";
        }
        catch
        {
            Debug.Log("Something went wrong here!");
        }
    }
	
	/// <summary>
	/// Reads the panel back into screen and quality settings. A resolution, refresh or AA selection
	/// not in the format SetOptionsToCurent writes makes int.Parse throw. Nothing catches that
	/// here, so the settings after the failing line are not applied.
	/// </summary>
	public void AcceptOptions()
    {

        string corResResult = OptionsGO.FindChild("DropDownRES").GetComponentInChildren<UIPopupList>().selection;
        string[] newResolution = corResResult.Split('x');

        int width = int.Parse(newResolution[0]);
        int height = int.Parse(newResolution[1]);

        int refreshRate = int.Parse(OptionsGO.FindChild("RefreshrateDD").GetComponentInChildren<UIPopupList>().selection.Replace("Hz", string.Empty));

        bool fullscreenResult = OptionsGO.FindChild("DropDownDPM").GetComponentInChildren<UIPopupList>().selection == "Fullscreen";

        Screen.SetResolution(width, height, fullscreenResult, refreshRate);

        // A checked box sets vSyncCount to 2, one frame every second vertical blank.
        // SetOptionsToCurent treats any count above 0 as checked.
        QualitySettings.vSyncCount = OptionsGO.FindChild("VSyncCB").GetComponent<UICheckbox>().isChecked ? 2 : 0;
		
        QualitySettings.anisotropicFiltering = OptionsGO.FindChild("TextureFilteringDD").GetComponentInChildren<UIPopupList>().selection == "Anisotropic" ? AnisotropicFiltering.Enable : AnisotropicFiltering.Disable;

        QualitySettings.antiAliasing = int.Parse(OptionsGO.FindChild("DropDownAA").GetComponentInChildren<UIPopupList>().selection.Replace("x", string.Empty));
    }
	
    public void OptionToggle()
    {
        MainMenuElements.SetActive(false);
        OptionsGO.SetActive(true);
        CreditsPanel.SetActive(false);
        CurentState = GUIStates.Options;

        // The sliders take the stored LORConstants volumes, replacing the music value
        // SetOptionsToCurent read from the camera's audio.
        GameObject.Find("SliderMusic").GetComponent<UISlider>().sliderValue = LORConstants.MusicVolume;
        GameObject.Find("SoundEffectSlider").GetComponent<UISlider>().sliderValue = LORConstants.EffectsVolume;
    }
	
	
	/// <summary>
	/// Packs the current choices, both event checkboxes and the seed label text into a
	/// GameOptionsWrapped and stores it as NewGameOptions on TransitionGO's WrapperHolder. If no
	/// TransitionGO exists, one is created with a new GlobalSaveWrapper. Otherwise the existing
	/// wrapper keeps its other data and only NewGameOptions is replaced.
	/// </summary>
	public void NewGameStart()
	{
		if(GameObject.Find("TransitionGO") == null)
		{
			GameObject tTransition = new GameObject("TransitionGO");

            GameOptionsWrapped tWrapper = new GameOptionsWrapped(this._selectedDif, this._opponents, this._selectedSize, this._selectedShape, this._selectedRichness, this._selectedAge, this._selectedAnom, this._selectedTech, NewGameWindow.FindChild("RandomEventCheckbox").GetComponent<UICheckbox>().isChecked, NewGameWindow.FindChild("MoREventCheckbox").GetComponent<UICheckbox>().isChecked, NewGameWindow.FindChild("SeedInput").GetComponentInChildren<UILabel>().text);
			tTransition.AddComponent<WrapperHolder>().SaveWrapper = new GlobalSaveWrapper();
			tTransition.GetComponent<WrapperHolder>().SaveWrapper.NewGameOptions = tWrapper;
		}
		else
		{
			// An existing TransitionGO must already carry a WrapperHolder whose SaveWrapper is not
			// null.
			GameObject tTransition = GameObject.Find("TransitionGO");
            GameOptionsWrapped tWrapper = new GameOptionsWrapped(this._selectedDif, this._opponents, this._selectedSize, this._selectedShape, this._selectedRichness, this._selectedAge, this._selectedAnom, this._selectedTech, NewGameWindow.FindChild("RandomEventCheckbox").GetComponent<UICheckbox>().isChecked, NewGameWindow.FindChild("MoREventCheckbox").GetComponent<UICheckbox>().isChecked, NewGameWindow.FindChild("SeedInput").GetComponentInChildren<UILabel>().text); 
			tTransition.GetComponent<WrapperHolder>().SaveWrapper.NewGameOptions = tWrapper;
		}
		
        // Records the playback time of the main camera's AudioSource before the scene changes.
        MusicControler.Instance.ClipTime = Camera.main.GetComponent<AudioSource>().time;
        Application.LoadLevel("GalaxyViewScene");
	}
	
	/// <summary>
	/// Makes the same call as the AutoSaveButton branch in LoadButtonClick.
	/// </summary>
	public void ContinueGame()
	{
		GUIManager.Instance.ContinueGame();
	}
	
	public void SkirmishButton()
	{
		Debug.Log("Loading Tacical!");
		Application.LoadLevel("LevelScene");
	}
	
	#region BUTTON INPUT METHODS
    /// <summary>
    /// Stores the value in LORConstants.MusicVolume, where OptionToggle reads it next time. It also
    /// applies the value to the AudioSource Awake found by name.
    /// </summary>
    public void OnSliderMusic()
    {
       float tResult = GameObject.Find("SliderMusic").GetComponent<UISlider>().sliderValue;
	   LORConstants.MusicVolume = tResult;
       this.MainSource.volume = tResult;
    }
	
	/// <summary>
	/// Stores the value in LORConstants.EffectsVolume and sets the volume of the main camera's
	/// AudioSource.
	/// </summary>
	public void OnSliderEffect()
	{
		float tEffectResult = GameObject.Find("SoundEffectSlider").GetComponent<UISlider>().sliderValue;
       
		LORConstants.EffectsVolume = tEffectResult;
		Camera.main.GetComponent<AudioSource>().volume = tEffectResult;
	}
	
	/// <summary>
	/// Maps LOW, MEDIUM, HIGH and ULTRA to quality indices 0, 3, 4 and 5 in the project's quality
	/// list; any other string keeps the current level. The panel is refilled afterwards because a
	/// quality level also sets anti-aliasing, anisotropic filtering and vSync.
	/// </summary>
	public void SetGraphicQuality(string quality)
	{
		switch(quality)
		{
			case "LOW":
				QualitySettings.SetQualityLevel(0);
				break;
			case "MEDIUM":
				QualitySettings.SetQualityLevel(3);
				break;
			case "HIGH":
				QualitySettings.SetQualityLevel(4);
				break;
			case "ULTRA":
				QualitySettings.SetQualityLevel(5);
				break;
		}
		SetOptionsToCurent();
	}
	#endregion
}
