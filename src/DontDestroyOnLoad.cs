/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of any later one.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{

    public static bool Created;
    // Use this for initialization
    void Awake()
    {
        if (!Created)
        {
            DontDestroyOnLoad(this);
            Created = true;
        }
        else
            Destroy(gameObject);
    }
}
