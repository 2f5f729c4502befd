using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the host's first scene from a clean state: a new engine, the scripts' static fields
/// back at their initial values, a fixed random seed, and a temporary persistentDataPath.
/// </summary>
public static class Game
{
    public static string DataPath { get; private set; }

    public static void Start(Action<string> beforeStart = null)
    {
        foreach (var type in typeof(MainMenuGUI).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
        UICamera.currentTouchID = -1;
        // The same random draws in each test, whatever ran before it.
        UnityEngine.Random.seed = 1;
        if (DataPath != null && Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable(Application.DataPathVariable, DataPath);
        if (beforeStart != null) beforeStart(DataPath);
        Host.Start();
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    public static GameObject Find(string path) { return Host.Find(path); }

    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    public static string Text(string path) { return Get<UILabel>(path).text; }
}
