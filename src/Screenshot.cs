/*
 * Saves a PNG screenshot under a random, dot-free file name whenever the Print key is pressed.
 */
using System.IO;
using UnityEngine;

public class Screenshot : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Print))
        {
            Debug.Log("Capturing screenshot!");
            Application.CaptureScreenshot(Path.GetRandomFileName().Replace(".", string.Empty) + ".png");
        }
    }
}
