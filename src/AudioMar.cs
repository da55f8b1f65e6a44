using UnityEngine;

/// <summary>
/// One in every scene: plays the numbered sounds and each room's song.
/// </summary>
public class AudioMar : MonoBehaviour
{
    public static AudioMar myAudio;

    public AudioSource audioSourceMusic;
    public AudioSource audioSourceSounds;
    public AudioClip[] sounds;
    /// <summary>
    /// The song of each room, by room number; scenes without rooms play the first.
    /// </summary>
    public AudioClip[] songs;

    void Awake()
    {
        myAudio = this;
    }

    void Start()
    {
        ChangeMainSong();
    }

    public void PlayOneShotSound(int soundNumber)
    {
        audioSourceSounds.PlayOneShot(sounds[soundNumber]);
    }

    /// <summary>
    /// Switches the music to the current room's song, unless that song already plays.
    /// </summary>
    public void ChangeMainSong()
    {
        int songNumber = 0;
        switch (HeiManager.levelName)
        {
            case "Mar":
                songNumber = MarManager.managerLevel.scenariNumber;
                break;
            case "Cel":
                songNumber = CelManager.managerLevel.scenariNumber;
                break;
            case "Bar":
                songNumber = BarManager.managerLevel.scenariNumber;
                break;
            case "Fab":
                songNumber = FabManager.managerLevel.scenariNumber;
                break;
        }
        // A fresh level is still at room -1 before its first room loads.
        AudioClip song = songs[songNumber < 0 ? 0 : songNumber];
        if (audioSourceMusic.clip != song || !audioSourceMusic.isPlaying)
        {
            audioSourceMusic.clip = song;
            audioSourceMusic.Play();
        }
    }
}
