/*
 * Plays the game's music and sound effects and keeps a mute setting across sessions. The first
 * instance to run Start becomes the shared `Instance` and survives scene loads, and any later copy
 * destroys its own object. Start reads the saved mute flag and applies it to both sources. Other
 * scripts then call the named methods, each of which plays a fixed slot of `listAudioClip` as a
 * one-shot on `sound`. Music goes through `MusicPlay` on the separate `music` source.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Stays null until some controller's Start has run, so reading it from another object's Awake
    /// gets null.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            return instance;
        }
    }

    public enum Musics
    {
        Normal = 1,
    }

    public AudioSource music, sound;
    private static AudioController instance;
    /// <summary>
    /// Indexed by fixed positions, so the inspector array must hold clips in the exact order these
    /// methods expect, up to at least index 17.
    /// </summary>
    public AudioClip[] listAudioClip;
    /// <summary>
    /// Stored as 1 or 0 because PlayerPrefs keeps integers; any saved value other than 1 counts as
    /// unmuted.
    /// </summary>
    int mute;
    private bool isMute;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (instance != this)
                Destroy(gameObject);
        }
        mute = PlayerPrefs.GetInt("Mute", 0);
        if (mute == 1)
        {
            isMute = true;
        }
        else
        {
            isMute = false;
        }
        music.mute = isMute;
        sound.mute = isMute;
    }

    /// <summary>
    /// Applies the setting at once and saves it under the same "Mute" key that Start reads, so it
    /// carries over to the next launch.
    /// </summary>
    public void Mute(bool isMuteSet)
    {
        music.mute = isMuteSet;
        sound.mute = isMuteSet;
        if (isMuteSet)
        {
            mute = 1;
        }
        else
        {
            mute = 0;
        }
        PlayerPrefs.SetInt("Mute", mute);
    }

    /// <summary>
    /// Any running track is stopped first so the new clip starts from the beginning. An argument of
    /// 13 plays slot 13, and any other value picks slot 0 or 1 at random, because the int overload
    /// of Random.Range excludes its upper bound.
    /// </summary>
    public void MusicPlay(int rd)
    {
        if (music.isPlaying)
        {
            music.Stop();
        }
        if (rd == 13)
        {
            music.clip = listAudioClip[13];
        }
        else
        {
            int audioRandom = Random.Range(0, 2);
            music.clip = listAudioClip[audioRandom];
        }


        music.Play();
    }

    public void PlayerJump()
    {
        sound.PlayOneShot(listAudioClip[2]);
    }

    public void PlayerFire()
    {
        sound.PlayOneShot(listAudioClip[3]);
    }

    /// <summary>
    /// Also adds to the kill count, so calling this both plays the sound and updates game data.
    /// </summary>
    public void PlayerKillBoss()
    {
        sound.PlayOneShot(listAudioClip[4]);
        GameDataController.Instance.AddEnemyKill();
    }

    public void PlayerDie()
    {
        sound.PlayOneShot(listAudioClip[5]);
    }

    public void PlayerBleed()
    {
        sound.PlayOneShot(listAudioClip[6]);
    }

    public void CoinCollected()
    {
        sound.PlayOneShot(listAudioClip[7]);
    }

    public void BulletCollected()
    {
        sound.PlayOneShot(listAudioClip[8]);
    }

    public void StarCollected()
    {
        sound.PlayOneShot(listAudioClip[9]);
    }

    public void BrickBreak()
    {
        sound.PlayOneShot(listAudioClip[10]);
    }

    public void QuestionBreak()
    {
        sound.PlayOneShot(listAudioClip[11]);
    }

    public void CheckPointUnlock()
    {
        sound.PlayOneShot(listAudioClip[12]);
    }

    public void ButtonClick()
    {
        sound.PlayOneShot(listAudioClip[14]);
    }

    /// <summary>
    /// Stops the music so the win clip in slot 17 plays on its own.
    /// </summary>
    public void WinGame()
    {
        music.Stop();
        sound.PlayOneShot(listAudioClip[17]);
    }
}
