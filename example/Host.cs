/*
 * Drives the engine from text commands. Start resets the engine, registers the prefabs and makes
 * Scenes.Build the scene builder, and only then loads the first scene, so that build can use them.
 * Run filters and echoes a line, splits it into words and hands them to Execute, catching any
 * exception so later lines still run. Find resolves slash paths against Engine.Roots and serves
 * every command that names an object; Show prints a subtree using Describe.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's commands (see shared/DESIGN.md): it loads scenes, runs frames and passes a user's
/// clicks, keys and typing on to the scripts, and shows the objects of the scene.
/// </summary>
public static class Host
{
    /// <summary>Starts the first scene, as Unity starts the first scene of a build, and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.RegisterPrefabs();
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadNow("mainmenu_test", false);
        Engine.Frame();
    }

    /// <summary>Runs one command line, echoing it first.</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with '#' are skipped without an echo, so command files
        // can carry comments.
        if (line.Length == 0 || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        // RemoveEmptyEntries treats a run of spaces as one separator; after the trim, the first
        // word always exists.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Execute(words);
        }
        catch (Exception e)
        {
            // Calls made through reflection wrap the thrown exception in
            // TargetInvocationException; logging the inner one shows the script's own error.
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    /// <summary>
    /// For "send A Msg hello world", Rest(w, 3) is "hello world"; the original spacing is lost, and
    /// starting past the end gives an empty string.
    /// </summary>
    private static string Rest(string[] words, int from) { return string.Join(" ", words.Skip(from)); }

    private static void Execute(string[] w)
    {
        switch (w[0])
        {
            case "load":
                Application.LoadLevel(w[1]);
                Engine.Frame();
                break;
            case "frames":
                // Stops early once the game asks to quit; a count of zero or less runs no frame.
                for (int i = int.Parse(w[1]); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
                break;
            case "send":
                // Everything after the method name goes as one string argument, or null when
                // nothing follows.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? Rest(w, 3) : null);
                break;
            case "touch":
                UICamera.currentTouchID = int.Parse(w[1]);
                break;
            case "set":
                Set(Find(w[1]), w[2], w[3], Rest(w, 4));
                break;
            case "mouse":
                Input.SetMouseButton(int.Parse(w[1]), w[2] == "down");
                break;
            case "key":
                // Enum.Parse here is case-sensitive, so the key must be spelled exactly as its
                // KeyCode member.
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down");
                break;
            case "scroll":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                Input.SetScroll(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "point":
                Input.mousePosition = Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
                break;
            case "show":
                Show(Find(w[1]), 0);
                break;
            default:
                throw new ArgumentException("unknown command: " + w[0]);
        }
    }

    /// <summary>
    /// The object at a path of names joined by '/', from a root object; NAME#N is the Nth object of
    /// that name, #N the Nth child. Inactive objects are found too.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Each part picks, among the objects at the current level, the match at a zero-based
        // index: "GUI/Options#0" is the first "Options" under "GUI", and "Label#1" is the second
        // "Label".
        GameObject current = null;
        IEnumerable<GameObject> level = Engine.Roots;
        foreach (var part in path.Split('/'))
        {
            var hash = part.IndexOf('#');
            var name = hash < 0 ? part : part.Substring(0, hash);
            var index = hash < 0 ? 0 : int.Parse(part.Substring(hash + 1));
            current = name.Length == 0
                ? current.transform.GetChild(index).gameObject
                : level.Where(g => g.name == name).ElementAtOrDefault(index);
            if (current == null) throw new ArgumentException("no object at " + path);
            // The next part searches only the children of the object just found.
            level = current.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        }
        return current;
    }

    private static void Set(GameObject go, string component, string member, string value)
    {
        var c = go.GetComponent(component);
        if (c == null) throw new ArgumentException(go.name + " has no " + component);
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Non-public members are included, and a field wins over a property of the same name.
        var field = c.GetType().GetField(member, all);
        var property = c.GetType().GetProperty(member, all);
        var type = field != null ? field.FieldType : property.PropertyType;
        // Strings pass as they are, enums parse by member name, and other types go through Convert
        // with the invariant culture, so "0.6" becomes 0.6f for a float field.
        object converted = type == typeof(string) ? value
            : type.IsEnum ? Enum.Parse(type, value)
            : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (field != null) field.SetValue(c, converted);
        else property.SetValue(c, converted, null);
    }

    /// <summary>Prints the object and its children, one a line: what the screen would show.</summary>
    public static void Show(GameObject go, int depth)
    {
        Console.WriteLine(new string(' ', depth * 2) + Describe(go));
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    public static string Describe(GameObject go)
    {
        // The name comes first, then "(inactive)" when the object's own active flag is off, then
        // the position, then one entry per known component in this fixed order, e.g.
        // "checked=True" for a ticked checkbox.
        var parts = new List<string> { go.name };
        if (!go.activeSelf) parts.Add("(inactive)");
        parts.Add(go.transform.position.ToString());
        var label = go.GetComponent<UILabel>();
        if (label != null) parts.Add("text=\"" + label.text + "\"");
        var text = go.GetComponent<TextMesh>();
        if (text != null) parts.Add("text=\"" + text.text + "\"");
        var sprite = go.GetComponent<UISprite>();
        if (sprite != null) parts.Add("sprite=" + sprite.spriteName);
        var slider = go.GetComponent<UISlider>();
        if (slider != null) parts.Add("value=" + slider.sliderValue.ToString(CultureInfo.InvariantCulture));
        var box = go.GetComponent<UICheckbox>();
        if (box != null) parts.Add("checked=" + box.isChecked);
        var shield = go.GetComponent<ShieldFacing>();
        if (shield != null) parts.Add("shield=" + shield.shieldFacingStrenght.ToString(CultureInfo.InvariantCulture));
        var armor = go.GetComponent<ArmorFacing>();
        if (armor != null) parts.Add("armour=" + armor.armorFacingStrenght.ToString(CultureInfo.InvariantCulture));
        var ship = go.GetComponent<Assets.Scripts.Level.ObjectAttributes.ShipAttributes>();
        if (ship != null) parts.Add(ship.ShipClass + " speed=" + ship.ActualShipSpeed.ToString(CultureInfo.InvariantCulture) + " " + go.tag);
        var turn = go.GetComponent<GlobalControler>();
        if (turn != null) parts.Add(turn.PlayerMove ? "(the player's turn)" : "(the enemy's turn)");
        var popup = go.GetComponent<UIPopupList>();
        if (popup != null) parts.Add("selection=" + popup.selection);
        return string.Join(" ", parts);
    }
}
