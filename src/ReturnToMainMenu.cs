/*
 * Loads the scene named mainmenu_test when LoadMainMenu is called.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class ReturnToMainMenu : MonoBehaviour
{
    public void LoadMainMenu()
    {
        Application.LoadLevel("mainmenu_test");
    }
}
