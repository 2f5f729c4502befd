using UnityEngine;

/// <summary>
/// The host program: does the Unity engine's part for the scripts in src/.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Engine.Reset();
        Debug.Log("host started");
        return 0;
    }
}
