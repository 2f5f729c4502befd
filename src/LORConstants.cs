/*
 * Holds game-wide values: a rotation cost, music and effect volumes shared by the menu sliders,
 * and a random alphanumeric seed generator.
 */
using UnityEngine;
using System;
using System.Linq;

public class LORConstants : MonoBehaviour {

    public const int ROTATION_COST = 2;

    public static float MusicVolume = 1f;
    public static float EffectsVolume = 1f;

    /// <summary>
    /// Each position is drawn on its own from the 62 entries of chars; a count of 0 gives an empty
    /// string.
    /// </summary>
    public static string GetRandomSeed(int characters)
    {
        string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        System.Random random = new System.Random();
        var result = new string(
            Enumerable.Repeat(chars, characters)
                      .Select(s => s[random.Next(s.Length)])
                      .ToArray());

        return result;
    }

}
