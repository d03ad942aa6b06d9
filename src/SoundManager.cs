/*
 * Central audio player reached through static members. On Start it adds two AudioSources and loads
 * one clip for each SoundType before all from Resources/AudioClip by enum name. Play and the
 * looping background music read a sound on/off flag and a 0 to 10 volume from PlayerPrefs, and
 * each setter reapplies the music volume through CheckBGM.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; PlayBGM needs it to attach the music AudioSource.
    /// </summary>
    private static SoundManager Instance = null;
    public enum SoundType
    {
        ball,
        bomb,
        gameOver,
        timer,
        gameover2,
        BGM,
        BBTAN_bo,
        color_coins,
        color_colorchange,
        fall,
        getItem,
        marimba,
        newball,
        newcoin,
        Plop,
        good1,
        good2,
        good3,
        good4,
        good5,
        scatter,
        clear,
        split,
        popup,
        /// <summary>
        /// all is a count marker: the loader loads every entry before it, not all itself.
        /// </summary>
        all
    }
    public static Dictionary<SoundType, AudioClip> Sounds = new Dictionary<SoundType, AudioClip>();

    /// <summary>
    /// Created in Start; Play and the sound clips depend on Start having run.
    /// </summary>
    static AudioSource AS = null;
    static AudioSource hitAS = null;
    static AudioSource BGMAS = null;


    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        AS = gameObject.AddComponent<AudioSource>();

        hitAS = gameObject.AddComponent<AudioSource>();
        hitAS.volume = 0.45f;

        for (int i = 0; i < (int)SoundType.all; i++)
        {
            Sounds[(SoundType)i] = Resources.Load<AudioClip>("AudioClip/" + ((SoundType)i).ToString());
        }
    }



    public static void Play(SoundType st, float pitch = 1)
    {
        if (SoundState && SoundValue > 0)
        {
            // Plop has its own source and replaces its clip, so a new Plop cuts off the last one;
            // other sounds overlap through PlayOneShot on the shared source.
            if (st == SoundType.Plop)
            {
                hitAS.volume = SoundValue / 10f;
                hitAS.pitch = pitch;
                hitAS.clip = Sounds[st];
                hitAS.Play();
            }
            else
            {
                // e.g. SoundValue 7 gives volume 0.7.
                AS.volume = SoundValue / 10f;
                AS.pitch = pitch;
                AS.PlayOneShot(Sounds[st]);
            }
        }
    }

    public static void PlayBGM()
    {
        // Only the first call creates and starts the music; later calls do nothing until CloseBGM
        // clears it.
        if (BGMAS == null)
        {
            BGMAS = Instance.gameObject.AddComponent<AudioSource>();
            BGMAS.clip = Sounds[SoundType.BGM];
            BGMAS.loop = true;
            BGMAS.Play();

            CheckBGM();
        }
    }

    public static void CloseBGM()
    {
        // DestroyImmediate removes the component at once, so PlayBGM can create a fresh one right
        // after.
        DestroyImmediate(BGMAS);
        BGMAS = null;
    }

    public static void CheckBGM()
    {
        if (BGMAS != null)
        {
            if (SoundState && SoundValue > 0)
            {
                // Music volume follows SoundState and SoundValue at 80%, e.g. SoundValue 5 gives
                // 0.4.
                BGMAS.volume = SoundValue / 10f * 0.8f;
            }
            else
            {
                BGMAS.volume = 0;
            }
        }
    }

    public static int SoundValue
    {
        get
        {
            // Defaults to 10, full volume, when nothing is stored.
            return PlayerPrefs.GetInt("SoundValue", 10);
        }
        set
        {
            // Clamped, so 15 stores 10 and -3 stores 0.
            PlayerPrefs.SetInt("SoundValue", Mathf.Clamp(value, 0, 10));
            CheckBGM();
        }
    }
    public static bool SoundState
    {
        get
        {
            // Stored as an int: any positive value reads as on, and the default 1 means on.
            if (PlayerPrefs.GetInt("SoundState", 1) > 0)
            {
                return true;
            }
            return false;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SoundState", 0);
            }
            CheckBGM();
        }
    }
    public static bool MusicState
    {
        get
        {
            if (PlayerPrefs.GetInt("MusicState", 1) > 0)
            {
                return true;
            }
            return false;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicState", 0);
            }
            CheckBGM();
        }
    }
}
