using UnityEngine;

/// <summary>
/// Sits on the "Audio"-tagged object. MusicBackground is that object's AudioSource, the one
/// GamePlayController plays the music on; the sounds play once on a second source while sound is on.
/// </summary>
public class AudioController : MonoBehaviour {

    public static AudioController Instance;
    public AudioSource MusicBackground;
    public AudioClip soundButton;
    public AudioClip soundEatItem;
    public AudioClip soundWinner;
    public AudioSource SoundEffect;

    void Awake()
    {
        Instance = this;
        MusicBackground = GetComponent<AudioSource>();
        MusicBackground.mute = GameManager.key_music == 0;
        SoundEffect = gameObject.AddComponent<AudioSource>();
    }

    public void SoundButtonAllGame()
    {
        PlaySound(soundButton);
    }

    public void SoundPlayerEatItem()
    {
        PlaySound(soundEatItem);
    }

    public void SoundWinner()
    {
        PlaySound(soundWinner);
    }

    void PlaySound(AudioClip clip)
    {
        if (GameManager.key_sound == 1)
        {
            SoundEffect.PlayOneShot(clip);
        }
    }
}
