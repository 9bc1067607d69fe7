using UnityEngine;

/// <summary>
/// Singleton for audio. The last instance to run Awake wins, so only one should be in a scene.
/// </summary>
public class Music : MonoBehaviour
{
    public static Music Instance { get; set; }
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip[] sounds;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PlayMusic();
    }

    // play music
    public void PlayMusic()
    {
        // Only a setting of exactly 1 counts as on. Checking isPlaying keeps a repeat call from
        // restarting the track from the beginning.
        if (GamePreferences.Instance.Music == 1)   // music is turn on
        {
            if (!musicSource.isPlaying) // if music is not playing
                musicSource.Play();     // plays music
        }
    }

    // pause music
    public void PauseMusicClip()
    {
        // Pause and unpause are skipped when music is off, so turning music on later is left to
        // PlayMusic.
        if (GamePreferences.Instance.Music == 1)
            musicSource.Pause();
    }

    // unpause music
    public void UnPauseMusicClip()
    {
        if (GamePreferences.Instance.Music == 1)
            musicSource.UnPause();
    }

    // play soud at index
    public void PlaySound(int index)
    {
        // if sound is turned on
        if (GamePreferences.Instance.Sound == 1)
            soundSource.PlayOneShot(sounds[index], 1.0f);
    }
}
