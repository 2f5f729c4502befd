/*
 * Plays background music that survives scene loads, choosing clips by the name of the loaded
 * scene. Awake keeps only the first instance. Start takes the AudioSource and plays a clip through
 * ShootClip, which records the clip and starts the PlayMusic coroutine. PlayMusic waits out the
 * rest of that clip, then loops clip 0 in the main menu or picks another clip in the galaxy and
 * system views.
 */
using System;
using UnityEngine;
using System.Collections;

public class MusicControler : MonoBehaviour
{
    public bool DidFinish = false;
    public float ClipTime = 0f;
    public AudioSource CurSource;
    public AudioClip[] BackgroundMusic = new AudioClip[10];
    private AudioClip _clipPlaying;
    public static MusicControler Instance;
    public static bool IsSpawned = false;

    void Awake()
    {
        // The first instance sets the static flag. Later ones are destroyed and leave Instance as
        // it is.
        if (!IsSpawned)
        {
            IsSpawned = true;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        transform.position = Camera.main.transform.position;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
	void Start () {
        CurSource = gameObject.GetComponent<AudioSource>();
        switch (Application.loadedLevelName)
        {
            case "mainmenu_test":
                ShootClip(BackgroundMusic[0]);
                break;
            case "GalaxyViewScene":
                if (ClipTime > 0)
                {
                    ShootClip(_clipPlaying);
                }
                else 
                {
                    // The int overload of Random.Range excludes its upper bound, so index runs
                    // from 1 to Length - 1 and clip 0 stays reserved for the main menu.
                    int index = UnityEngine.Random.Range(1, BackgroundMusic.Length);
                    AudioClip clipToShoot = BackgroundMusic[index];
                    ShootClip(clipToShoot);
                }
                break;
        }
    }

    public void ShootClip(AudioClip clip)
    {
        _clipPlaying = clip;
        CurSource.PlayOneShot(clip);
        StartCoroutine("PlayMusic");
    }

    public IEnumerator PlayMusic()
    {
        // ClipTime is subtracted so a clip resumed partway waits only for its remainder, e.g. a
        // 180-second clip with ClipTime 30 waits 150 seconds.
        float waitTime = _clipPlaying.length - ClipTime;
        yield return new WaitForSeconds(waitTime);

        // For any other scene name nothing is queued here, so music stops after the current clip.
        switch (Application.loadedLevelName)
        {
            case "mainmenu_test":
                CurSource.PlayOneShot(BackgroundMusic[0]);
                ClipTime = 0;
                _clipPlaying = BackgroundMusic[0];
                StartCoroutine("PlayMusic");
                break;
            case "GalaxyViewScene":
            case "SystemViewScene":
                // System.Random.Next also excludes its upper bound, giving the same 1 to Length -
                // 1 range used in Start.
                System.Random rand = new System.Random();
                int index = rand.Next(1, BackgroundMusic.Length);
                AudioClip clipToPlay = BackgroundMusic[index];

                ShootClip(clipToPlay);
                break;
        }

    }
}
