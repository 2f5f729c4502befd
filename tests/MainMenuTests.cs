/*
 * Checks the main menu scene that Game.Start brings up: the Continue button, the new-game window's
 * setting buttons, the options panel, the save slots and the scenes each button loads. Game.Start
 * runs its beforeStart callback before the host starts. WriteAutosave and SaveSlot use it to place
 * save files in the fresh data directory and to set PlayerPrefs before the menu opens. Scripted
 * lines sent through Game.Run then click buttons, set widget values and load scenes. The tests
 * read labels, sprites, screen settings and loaded scene names back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Writes an autosave that holds only new-game options. Its GalaxyId, AUTOSAV, is what
    /// ContinueLoadsTheAutosave checks for.
    /// </summary>
    private static void WriteAutosave(string dataPath, Size size, Shape shape)
    {
        var options = new GameOptionsWrapped(Difficulty.Easy, 6, size, shape, Richness.Average, Age.Average, Anomalies.Few, TechLevel.Dawn, true, false, "AUTOSAV");
        DataPersistance.Save(dataPath + "/saves/autosave/AutoGalaxySave.dat", new GlobalSaveWrapper { NewGameOptions = options });
    }

    [Fact]
    public void MenuOpensWithoutAutosaveGreyingContinueAndReadingOptions()
    {
        Game.Start();
        // With no autosave in the new data directory, Continue is hidden and ContGreyed is shown
        // instead.
        Assert.False(Game.Find("GUI/MainMenuElements/Continue").activeSelf);
        Assert.True(Game.Find("GUI/MainMenuElements/ContGreyed").activeSelf);
        // The options drop-downs start at 1280x720, Window and 60Hz.
        Assert.Equal("1280x720", Game.Get<UIPopupList>("GUI/Options/DropDownRES/PopupList").selection);
        Assert.Equal("Window", Game.Get<UIPopupList>("GUI/Options/DropDownDPM/PopupList").selection);
        Assert.Equal("60Hz", Game.Get<UIPopupList>("GUI/Options/RefreshrateDD/PopupList").selection);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MenuOpensWithAutosaveOfferingContinue()
    {
        Game.Start(path => WriteAutosave(path, Size.Large, Shape.Spiral));
        Assert.True(Game.Find("GUI/MainMenuElements/Continue").activeSelf);
        Assert.False(Game.Find("GUI/MainMenuElements/ContGreyed").activeSelf);
        // ResetToMainMenu leaves Continue shown.
        Game.Run("send GUI ResetToMainMenu");
        Assert.True(Game.Find("GUI/MainMenuElements/Continue").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewGameWindowOpensWithAFreshSeed()
    {
        Game.Start();
        Game.Run("send GUI NewGameClick");
        var seed = Game.Text("GUI/NewGameWindow/SeedInput/Label");
        // The seed label has exactly seven letters or digits.
        Assert.Equal(7, seed.Length);
        Assert.True(seed.All(char.IsLetterOrDigit));
        Assert.True(Game.Find("GUI/NewGameWindow").activeSelf);
        Assert.False(Game.Find("GUI/MainMenuElements").activeSelf);
    }

    private static void Click(string name, int touch)
    {
        // The touch id sets the direction: in these tests -1 steps a setting forward and -2 steps
        // it back.
        Game.Run("touch " + touch, "send GUI/NewGameWindow/" + name + " OnClick");
    }

    [Theory]
    [InlineData("DifficultyButton", "DifficultyFrameFull", "Easy|Average|Hard|Impossible|1996 Mode|Beginner", "difficulty_easy|difficulty_average|difficulty_hard|difficulty_impossible|difficulty_mode_1996|difficulty_beginner")]
    [InlineData("OpponentsButton", "OpponentsFrameFull", "6|7|8|9|10|11|12|2|3|4|5", "opponents_6|opponents_7|opponents_8|opponents_9|opponents_10|opponents_11|opponents_12|opponents_2|opponents_3|opponents_4|opponents_5")]
    [InlineData("RichnessButton", "MineralsFrameFull", "Average|Rich|Poor", "mineral_average|mineral_rich|mineral_poor")]
    [InlineData("AgeButton", "AgeFrameFull", "Average|Old|Young", "stars_average|stars_old|stars_young")]
    [InlineData("AnomaliesButton", "AnomaliesFrameFull", "Few|Average|Many", "anomaly_few|anomaly_average|anomaly_many")]
    [InlineData("TechButton", "TechFrameFull", "Dawn|Developed|Advanced|Lived in Galaxy", "civ_dawn|civ_developed|civ_advanced|civ_lived_in_galaxy")]
    [InlineData("SizeButton", "SizeFrameFull", "Medium|Large|Huge|Gigantic|Legendary|Tiny|Small", "medium_cluster|large_spiral|huge_spiral|gigantic_cluster|legendary_spiral|tiny_cluster|small_cluster")]
    public void EachSettingCyclesBothWaysWithLabelAndIcon(string button, string frame, string labels, string icons)
    {
        Game.Start();
        Game.Run("send GUI NewGameClick");
        var l = labels.Split('|');
        var i = icons.Split('|');
        for (int step = 1; step <= l.Length; step++)
        {
            // Odd steps click the button and even steps click its frame, and both advance by one.
            // Step k shows entry k mod count, wrapping to entry 0 after a full cycle. For
            // Richness, steps 1 to 3 show Rich, Poor, Average.
            Click(step % 2 == 0 ? frame : button, -1);
            Assert.Equal(l[step % l.Length], Game.Text("GUI/NewGameWindow/" + button + "/Label"));
            Assert.Equal(i[step % i.Length], Game.Get<UISprite>("GUI/NewGameWindow/" + frame + "/Icon").spriteName);
        }
        // From entry 0, a backward click wraps to the last entry. A second backward click, on the
        // frame, gives the entry before it along with its icon.
        Click(button, -2);
        Assert.Equal(l[l.Length - 1], Game.Text("GUI/NewGameWindow/" + button + "/Label"));
        Click(frame, -2);
        Assert.Equal(l[l.Length - 2], Game.Text("GUI/NewGameWindow/" + button + "/Label"));
        Assert.Equal(i[i.Length - 2], Game.Get<UISprite>("GUI/NewGameWindow/" + frame + "/Icon").spriteName);

        // Reset returns the setting to its first entry and the size icon to medium_cluster.
        Game.Run("send GUI Reset");
        Assert.Equal(l[0], Game.Text("GUI/NewGameWindow/" + button + "/Label"));
        Assert.Equal("medium_cluster", Game.Get<UISprite>("GUI/NewGameWindow/SizeFrameFull/Icon").spriteName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RulesetAllowsSpiralOnlyFromMediumAndShrinkingForcesCluster()
    {
        Game.Start();
        Game.Run("send GUI NewGameClick");
        // At Medium, a forward shape click gives Spiral, and a backward click on the frame returns
        // to Cluster.
        Click("ShapeButton", -1);
        Assert.Equal("Spiral", Game.Text("GUI/NewGameWindow/ShapeButton/Label"));
        Click("ShapeFrameFull", -2);
        Assert.Equal("Cluster", Game.Text("GUI/NewGameWindow/ShapeButton/Label"));
        Click("ShapeButton", -2);
        // A backward size click moves Medium to Small. The shape is then Cluster, and a forward
        // shape click cannot leave it.
        Click("SizeButton", -2);
        Assert.Equal("Cluster", Game.Text("GUI/NewGameWindow/ShapeButton/Label"));
        Assert.Equal("shape_cluster", Game.Get<UISprite>("GUI/NewGameWindow/ShapeFrameFull/Icon").spriteName);
        Click("ShapeButton", -1);
        Assert.Equal("Cluster", Game.Text("GUI/NewGameWindow/ShapeButton/Label"));
    }

    [Fact]
    public void NewGameStartHandsTheChosenOptionsToTheGalaxyScene()
    {
        Game.Start();
        // Size steps to Large, shape to Spiral and age to Old. The seed text and the checkbox are
        // set directly.
        Game.Run("send GUI NewGameClick", "touch -1", "send GUI/NewGameWindow/SizeButton OnClick",
            "send GUI/NewGameWindow/ShapeButton OnClick", "send GUI/NewGameWindow/AgeButton OnClick",
            "set GUI/NewGameWindow/SeedInput/Label UILabel text SEED123", "set GUI/NewGameWindow/MoREventCheckbox UICheckbox isChecked true");
        // The menu music position set here must show up as MusicControler.ClipTime after the scene
        // change.
        Game.Find("Main Camera").GetComponent<AudioSource>().time = 12.5f;
        Game.Run("send GUI NewGameStart", "frames 1");
        Assert.Equal("GalaxyViewScene", Application.loadedLevelName);
        var options = Game.Get<WrapperHolder>("TransitionGO").SaveWrapper.NewGameOptions;
        Assert.Equal(Size.Large, options.SelectedSize);
        Assert.Equal(Shape.Spiral, options.SelectedShape);
        Assert.Equal(Age.Old, options.SelectedAge);
        Assert.Equal("SEED123", options.GalaxyId);
        Assert.True(options.RandEvents);
        Assert.True(options.MasterOfRigel);
        Assert.Equal(12.5f, MusicControler.Instance.ClipTime);
    }

    [Fact]
    public void OptionsAreShownAndApplied()
    {
        Game.Start();
        // EffectsVolume is set before the options open, and the slider must show it.
        LORConstants.EffectsVolume = 0.3f;
        Game.Run("send GUI OptionToggle");
        Assert.Equal(0.3f, Game.Get<UISlider>("GUI/Options/SoundEffectSlider").sliderValue);
        // Widget values are set directly and then applied by their handlers: AcceptOptions for
        // display settings, the slider handlers for the volumes, and the QualityHIGH click for the
        // quality level.
        Game.Run("set GUI/Options/DropDownRES/PopupList UIPopupList selection 1920x1080",
            "set GUI/Options/DropDownDPM/PopupList UIPopupList selection Fullscreen",
            "set GUI/Options/RefreshrateDD/PopupList UIPopupList selection 75Hz",
            "set GUI/Options/DropDownAA/PopupList UIPopupList selection x4",
            "set GUI/Options/TextureFilteringDD/PopupList UIPopupList selection Anisotropic",
            "set GUI/Options/VSyncCB UICheckbox isChecked true",
            "send GUI AcceptOptions",
            "set GUI/Options/SliderMusic UISlider sliderValue 0.25", "send GUI OnSliderMusic",
            "set GUI/Options/SoundEffectSlider UISlider sliderValue 0.5", "send GUI OnSliderEffect",
            "send GUI/Options/QualityHIGH OnClick");
        Assert.Equal(1920, Screen.width);
        Assert.True(Screen.fullScreen);
        Assert.Equal(75, Screen.currentResolution.refreshRate);
        // A ticked VSync box gives vSyncCount 2, and x4 gives antiAliasing 4.
        Assert.Equal(2, QualitySettings.vSyncCount);
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.Equal(AnisotropicFiltering.Enable, QualitySettings.anisotropicFiltering);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        // The music volume lands on the AudioSource object and the effects volume on the camera's
        // source.
        Assert.Equal(0.25f, Game.Get<AudioSource>("AudioSource").volume);
        Assert.Equal(0.5f, Game.Get<AudioSource>("Main Camera").volume);
        Assert.Equal("1920x1080", Game.Get<UIPopupList>("GUI/Options/DropDownRES/PopupList").selection);
        Assert.Equal("75Hz", Game.Get<UIPopupList>("GUI/Options/RefreshrateDD/PopupList").selection);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Writes a save under saves/&lt;name&gt; and registers it as PlayerPrefs slot 2 in the layout
    /// name;None;Small;Cluster;path, the same layout the galaxy's save menu writes.
    /// </summary>
    private static string SaveSlot(string dataPath, string name)
    {
        var path = dataPath + "/saves/" + name + "/GalaxySave.dat";
        var options = new GameOptionsWrapped(Difficulty.Hard, 4, Size.Small, Shape.Cluster, Richness.Rich, Age.Young, Anomalies.Many, TechLevel.Advanced, false, false, "SLOTSEED");
        DataPersistance.Save(path, new GlobalSaveWrapper { NewGameOptions = options });
        PlayerPrefs.SetString("SaveBut2", name + ";None;Small;Cluster;" + path);
        PlayerPrefs.Save();
        return path;
    }

    [Fact]
    public void LoadScreenListsSlotsAndLoadsOne()
    {
        string path = null;
        // The slot file, the autosave and the autosave/old directory all exist before the menu
        // starts.
        Game.Start(p => { path = SaveSlot(p, "Mine"); WriteAutosave(p, Size.Huge, Shape.Spiral); Directory.CreateDirectory(p + "/saves/autosave/old"); });
        Game.Run("send GUI ToggleLoadingScreen");
        Assert.Equal("Mine", Game.Text("GUI/LoadScreen/LevelBut2/CustomName"));
        Assert.Equal("Size : Small", Game.Text("GUI/LoadScreen/LevelBut2/SizeLabel"));
        // Slots with no PlayerPrefs entry read "Unused save slot".
        Assert.Equal("Unused save slot", Game.Text("GUI/LoadScreen/LevelBut1/CustomName"));
        Assert.True(Game.Find("GUI/LoadScreen/AutoSaveButton").activeSelf);
        Assert.Equal("Shape : Spiral", Game.Text("GUI/LoadScreen/AutoSaveButton/ShapeLabel"));
        Game.Run("send GUI/LoadScreen/LevelBut2 OnClick", "frames 1");
        Assert.Equal("GalaxyViewScene", Application.loadedLevelName);
        Assert.Equal("SLOTSEED", Game.Get<WrapperHolder>("TransitionGO").SaveWrapper.NewGameOptions.GalaxyId);
    }

    [Fact]
    public void DeleteButtonTurnsRedOnHoverAndDeletesTheSlot()
    {
        string path = null;
        Game.Start(p => path = SaveSlot(p, "Gone"));
        // Hovering with true turns the delete background button_red, and hovering with false turns
        // it back to button_disabled.
        Game.Run("send GUI ToggleLoadingScreen", "frames 1", "send GUI/LoadScreen/LevelBut2/DeleteButton OnHover true");
        Assert.Equal("button_red", Game.Get<UISprite>("GUI/LoadScreen/LevelBut2/DeleteButton/Background").spriteName);
        Game.Run("send GUI/LoadScreen/LevelBut2/DeleteButton OnHover false");
        Assert.Equal("button_disabled", Game.Get<UISprite>("GUI/LoadScreen/LevelBut2/DeleteButton/Background").spriteName);
        // Clicking delete removes the save file and the SaveBut2 key and relabels the slot as
        // unused.
        Game.Run("send GUI/LoadScreen/LevelBut2/DeleteButton OnClick");
        Assert.False(File.Exists(path));
        Assert.False(PlayerPrefs.HasKey("SaveBut2"));
        Assert.Equal("Unused save slot", Game.Text("GUI/LoadScreen/LevelBut2/CustomName"));
        Game.Run("send GUI ResetToMainMenu");
        Assert.False(Game.Find("GUI/LoadScreen").activeSelf);
        Assert.True(Game.Find("GUI/MainMenuElements").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ContinueLoadsTheAutosave()
    {
        Game.Start(p => { WriteAutosave(p, Size.Tiny, Shape.Cluster); Directory.CreateDirectory(p + "/saves/autosave/old"); });
        Game.Run("send GUI ContinueGame", "frames 1");
        Assert.Equal("GalaxyViewScene", Application.loadedLevelName);
        Assert.Equal("AUTOSAV", Game.Get<WrapperHolder>("TransitionGO").SaveWrapper.NewGameOptions.GalaxyId);
    }

    [Fact]
    public void SkirmishLoadsTheBattleAndQuitEndsTheGame()
    {
        Game.Start();
        Game.Run("send GUI SkirmishButton", "frames 1");
        Assert.Equal("LevelScene", Application.loadedLevelName);
        // Starts the menu again before testing QuitGame, which sets Engine.QuitRequested.
        Game.Start();
        Game.Run("send GUI QuitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CreditsScrollAndMenuMusicPlays()
    {
        Game.Start();
        var titles = Game.Find("GUI/Credits/CreditsTextTitles").transform;
        var y = titles.localPosition.y;
        Game.Run("frames 3");
        // The credit titles move up with each frame.
        Assert.True(titles.localPosition.y > y);
        var music = MusicControler.Instance;
        // The first background clip plays as a one-shot when the menu starts. After clearing that
        // record, the test runs the clip's length in frames plus two; a 30 s clip at 0.02 s per
        // frame needs 1502 frames. The same clip must then have played again.
        Assert.Same(music.BackgroundMusic[0], music.CurSource.LastOneShot);
        music.CurSource.LastOneShot = null;
        Game.Run("frames " + (int)(music.BackgroundMusic[0].length / Time.deltaTime + 2));
        Assert.Same(music.BackgroundMusic[0], music.CurSource.LastOneShot);
        // Reloading the menu scene keeps the same MusicControler instance.
        Game.Run("load mainmenu_test", "frames 1");
        Assert.Same(music, MusicControler.Instance);
    }
}
