/*
 * Builds scenes by name and registers every prefab before any is loaded. Build dispatches a scene
 * name to its builder, and an unknown name builds nothing. The builders compose objects with small
 * helpers that create, parent, attach and configure in one call, each returning what it made so
 * calls can be chained. MainMenu builds the menu, keeping the option controls active, and hands
 * its parts to MainMenuGUI; LoadSlots and Popup build repeated groups, and LoadSlots is shared
 * with the galaxy scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes and prefabs that Unity's editor would hold, built in code: just the objects, names,
/// tags, layers and values that the scripts look up, with blank placeholders for art.
/// </summary>
public static partial class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "mainmenu_test": MainMenu(); break;
            case "GalaxyViewScene": Galaxy(); break;
            case "LevelScene": Level(); break;
        }
    }

    public static void RegisterPrefabs()
    {
        RegisterGalaxyPrefabs();
        RegisterLevelPrefabs();
    }

    // ---- helpers ----

    private static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the new object keeps its local position, rotation and
        // scale under the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        // The setter runs right after the component is added and before it is returned; with no
        // setter the defaults stay.
        if (set != null) set(c);
        return c;
    }

    private static GameObject Label(string name, GameObject parent, string text)
    {
        var go = Obj(name, parent);
        Add<UILabel>(go, l => l.text = text);
        return go;
    }

    private static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    private static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    private static GameObject Camera(string tag = "MainCamera")
    {
        // The default tag "MainCamera" is the one Camera.main looks for, and the host's point
        // command relies on it.
        var cam = Obj("Main Camera");
        cam.tag = tag;
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        return cam;
    }

    // ---- "mainmenu_test" ----

    private static void MainMenu()
    {
        Camera();
        Add<AudioSource>(Obj("AudioSource"));
        Add<GUIManager>(Obj("GUIManager"));
        var music = Obj("MusicControler");
        Add<AudioSource>(music);
        // Ten clips, music_0 to music_9, last 120 + 10 × i seconds: from 120 up to 210.
        Add<MusicControler>(music, m => m.BackgroundMusic = Enumerable.Range(0, 10).Select(i => Clip("music_" + i, 120 + 10 * i)).ToArray());

        var gui = Obj("GUI");
        gui.transform.localScale = Vector3.one * 0.0025f;
        var menu = Obj("MainMenuElements", gui);
        Label("Continue", menu, "Continue");
        // Both Continue labels start active; only the greyed Load label starts hidden.
        var contGreyed = Label("ContGreyed", menu, "Continue");
        var loadGreyed = Inactive(Label("LoadGreyed", menu, "Load Game"));

        var newGame = Inactive(Obj("NewGameWindow", gui));
        // Each row holds the button name prefix, the button label, the frame name prefix and the
        // icon sprite. The "Richness" row gives "RichnessButton" labelled "Average", and
        // "MineralsFrameFull" with the icon "mineral_average".
        foreach (var s in new[]
        {
            new[] { "Difficulty", "Easy", "Difficulty", "difficulty_easy" }, new[] { "Opponents", "6", "Opponents", "opponents_6" },
            new[] { "Size", "Medium", "Size", "medium_cluster" }, new[] { "Shape", "Cluster", "Shape", "shape_cluster" },
            new[] { "Richness", "Average", "Minerals", "mineral_average" }, new[] { "Age", "Average", "Age", "stars_average" },
            new[] { "Anomalies", "Few", "Anomalies", "anomaly_few" }, new[] { "Tech", "Dawn", "Tech", "civ_dawn" },
        })
        {
            var button = Obj(s[0] + "Button", newGame);
            Add<ButtonClickNewGame>(button);
            Label("Label", button, s[1]);
            var frame = Obj(s[2] + "FrameFull", newGame);
            Add<ButtonClickNewGame>(frame);
            Add<UISprite>(Obj("Icon", frame), i => i.spriteName = s[3]);
        }
        Label("Label", Obj("SeedInput", newGame), "");
        // Random events start checked; the second checkbox starts unchecked.
        Add<UICheckbox>(Obj("RandomEventCheckbox", newGame), c => c.isChecked = true);
        Add<UICheckbox>(Obj("MoREventCheckbox", newGame));

        // Active at start: MainMenuGUI.Awake reads the current options into these controls, and
        // GetComponentInChildren finds only active ones.
        var options = Obj("Options", gui);
        // Popup selects the first item, so the resolution starts at "1280x720".
        Popup(options, "DropDownRES", "1280x720", "1920x1080");
        Popup(options, "DropDownDPM", "Fullscreen", "Window");
        Add<UICheckbox>(Obj("VSyncCB", options));
        Popup(options, "DropDownAA", "x0", "x2", "x4", "x8");
        Popup(options, "TextureFilteringDD", "Disabled", "Anisotropic");
        Add<UISlider>(Obj("SliderMusic", options));
        Add<UISlider>(Obj("SoundEffectSlider", options));
        Popup(options, "RefreshrateDD", "60Hz", "75Hz", "120Hz");
        foreach (var quality in new[] { "LOW", "MEDIUM", "HIGH", "ULTRA" })
        {
            var button = Obj("Quality" + quality, options);
            Add<GraphicButtons>(button);
            Label("Label", button, quality);
        }

        var load = Inactive(Obj("LoadScreen", gui));
        GameObject autoSave;
        // The main menu's load slots carry delete buttons.
        var slots = LoadSlots(load, true, out autoSave);

        var credits = Obj("Credits", gui);
        Add<ScrollText>(Label("CreditsTextTitles", credits, "Credits"));
        Add<ScrollText>(Label("CreditsText", credits, "The team"));

        Add<MainMenuGUI>(gui, m =>
        {
            m.MainMenuElements = menu;
            m.NewGameWindow = newGame;
            m.CreditsPanel = credits;
            m.ContGreyed = contGreyed;
            m.LoadGreyed = loadGreyed;
            m.OptionsGO = options;
            m.LoadScreenGO = load;
            m.AutoSaveGO = autoSave;
            m.SaveSlots = slots;
            m.CursorTexture = new Texture2D { name = "cursor" };
        });
    }

    /// <summary>The five load slots "LevelBut1".."LevelBut5" and the autosave button, under a load panel.</summary>
    private static List<GameObject> LoadSlots(GameObject load, bool withDelete, out GameObject autoSave)
    {
        // ToList builds the five slots once, so the returned list holds the objects that exist in
        // the scene.
        var slots = Enumerable.Range(1, 5).Select(i =>
        {
            var slot = Obj("LevelBut" + i, load);
            Add<LoadButtonClick>(slot);
            foreach (var name in new[] { "CustomName", "ShapeLabel", "SpeciesLabel", "SizeLabel" }) Label(name, slot, "");
            if (withDelete)
            {
                // Each delete button shows the "button_disabled" sprite at first.
                var delete = Obj("DeleteButton", slot);
                Add<DeleteSaveButton>(delete);
                Add<UISprite>(Obj("Background", delete), b => b.spriteName = "button_disabled");
            }
            return slot;
        }).ToList();
        // The autosave button starts hidden, has only size and shape labels, and is returned apart
        // from the slot list.
        autoSave = Inactive(Obj("AutoSaveButton", load));
        Add<LoadButtonClick>(autoSave);
        Label("SizeLabel", autoSave, "");
        Label("ShapeLabel", autoSave, "");
        return slots;
    }

    private static void Popup(GameObject parent, string name, params string[] items)
    {
        // The popup sits on a child named "PopupList" under an object with the given name, giving
        // paths such as "GUI/Options/DropDownRES/PopupList".
        var popup = Obj("PopupList", Obj(name, parent));
        // At least one item is needed, since the first one becomes the selection.
        Add<UIPopupList>(popup, p => { p.items = items.ToList(); p.selection = items[0]; });
    }
}
