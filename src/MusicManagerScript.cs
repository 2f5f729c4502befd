/*
 * Plays the Songs array as a looping playlist, starting the next clip whenever the AudioSource
 * stops.
 */
using UnityEngine;

public class MusicManagerScript : MonoBehaviour
{
    public AudioClip[] Songs;

    private int _currentSong;

    private AudioSource _audio;
    // Use this for initialization
    private void Start()
    {
        _audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!_audio.isPlaying)
        {
            // Increments before playing, so with two or more songs Songs[1] plays first; past the
            // end it wraps to 0.
            _currentSong++;
            if (_currentSong >= Songs.Length)
            {
                _currentSong = 0;
            }
            _audio.clip = Songs[_currentSong];
            _audio.Play();
        }
    }
}
