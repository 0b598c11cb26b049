/*
 * Keeps two pairs of toggle objects in step with GameManager.key_sound and key_music: elements 0
 * and 1 for sound, 2 and 3 for music, element 0 or 2 showing when its key is 1. OnEnable refreshes
 * both pairs and each click handler swaps one pair with its key.
 */
using UnityEngine;

public class EffectOfsystemPause : MonoBehaviour {

    public GameObject[] sound_music;
    private GameObject AudioC;
    void OnEnable()
    {
        AudioC = GameObject.FindGameObjectWithTag("Audio");

        if (GameManager.key_sound == 1)
        {
            sound_music[0].SetActive(true);
            sound_music[1].SetActive(false);
        }
        else
        {
            sound_music[0].SetActive(false);
            sound_music[1].SetActive(true);
        }

        if (GameManager.key_music == 1)
        {
            sound_music[2].SetActive(true);
            sound_music[3].SetActive(false);
        }
        else
        {
            sound_music[2].SetActive(false);
            sound_music[3].SetActive(true);
        }
    }

    /// <summary>
    /// Sets key_sound to 0 and shows element 1, the state OnEnable gives for any value other than
    /// 1.
    /// </summary>
    void OnclickSoundOn()
    {
        AudioController.Instance.SoundButtonAllGame();

        sound_music[0].SetActive(false);
        sound_music[1].SetActive(true);
        GameManager.key_sound = 0;

    }

    void OnclickSoundOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[0].SetActive(true);
        sound_music[1].SetActive(false);
        GameManager.key_sound = 1;
    }


    void OnclickMusicOn()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(false);
        sound_music[3].SetActive(true);
        GameManager.key_music = 0;
        // AudioC comes from OnEnable, so this needs OnEnable to have run and an Audio-tagged
        // object holding an AudioController.
        AudioC.GetComponent<AudioController>().MusicBackground.mute = true;

    }

    void OnclickMusicOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(true);
        sound_music[3].SetActive(false);
        GameManager.key_music = 1;
        AudioC.GetComponent<AudioController>().MusicBackground.mute = false;
    }
}
