/*
 * Singleton that holds sound settings and plays effects and music. Start reads the "bgm" and
 * "effect" flags from PlayerPrefs, and both default to on. The Turn methods change a flag and
 * store 1 or -1. Each effect clip plays on a source spawned from the "audio" pool using
 * prefabSource. The three music sources exclude one another: each Play method stops the other two
 * before starting its own. Every Play method does nothing while its category is off.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 音效管理类
/// </summary>
public class MAudioManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static MAudioManager instance;

    public AudioClip shotClip;
    public AudioClip skillClip;
    public AudioClip equipDropClip;
    public AudioSource mainDungeonBgm;
    public AudioSource commonFightBgm;
    public AudioSource bossFightBgm;

    public AudioSource source;
    public AudioSource prefabSource;
    readonly string stringAudio = "audio";

    public bool isEffectOn { get; private set; }
    public bool isBgmOn { get; private set; }

    void Start()
    {
        instance = this;
        source = GetComponent<AudioSource>();
        // Any stored value other than 1 counts as off; the Turn-off methods write -1.
        int bgm = PlayerPrefs.GetInt("bgm", 1);
        int effect = PlayerPrefs.GetInt("effect", 1);
        if (bgm == 1)
        {
            isBgmOn = true;
        }
        else
        {
            isBgmOn = false;
        }
        if (effect == 1)
        {
            isEffectOn = true;
        }
        else
        {
            isEffectOn = false;
        }
    }

    public void TurnOnEffectAudio()
    {
        isEffectOn = true;
        PlayerPrefs.SetInt("effect",1);
    }

    /// <summary>
    /// Clips that are already playing keep playing; only later effects are suppressed.
    /// </summary>
    public void TurnOffEffectAudio()
    {
        isEffectOn = false;
        PlayerPrefs.SetInt("effect", -1);
    }

    public void TurnOnBgmAudio()
    {
        isBgmOn = true;
        PlayerPrefs.SetInt("bgm", 1);
    }

    /// <summary>
    /// Turning music off stops any playing track. Turning it back on starts nothing, so a Play
    /// method must be called again.
    /// </summary>
    public void TurnOffBgmAudio()
    {
        isBgmOn = false;
        PlayerPrefs.SetInt("bgm", -1);
        if (mainDungeonBgm!=null)
        {
            mainDungeonBgm.Stop();
        }
        if (commonFightBgm!=null)
        {
            commonFightBgm.Stop();
        }
        if (bossFightBgm != null)
        {
            bossFightBgm.Stop();
        }
    }

    public void PlayShotClip()
    {
        if (!isEffectOn)
            return;
        // Each effect gets its own pooled source, so several effects can sound at once.
        var audioSource = PoolManager.Pools[stringAudio].Spawn(prefabSource);
        audioSource.clip = shotClip;
        audioSource.Play();
    }

    public void PlaySkillClip()
    {
        if (!isEffectOn)
            return;
        var audioSource = PoolManager.Pools[stringAudio].Spawn(prefabSource);
        audioSource.clip = skillClip;
        audioSource.Play();
    }

    public void PlayEquipDropClip()
    {
        if (!isEffectOn)
            return;
        var audioSource = PoolManager.Pools[stringAudio].Spawn(prefabSource);
        audioSource.clip = equipDropClip;
        audioSource.Play();
    }

    public void PlayMainDungeonBgm()
    {
        if (!isBgmOn)
            return;
        if (commonFightBgm != null)
        {
            commonFightBgm.Stop();
        }
        if (bossFightBgm != null)
        {
            bossFightBgm.Stop();
        }
        if (mainDungeonBgm != null)
        {
            mainDungeonBgm.Play();
        }
    }

    public void PlayCommonFightBgm()
    {
        if (!isBgmOn)
            return;
        if (mainDungeonBgm != null)
        {
            mainDungeonBgm.Stop();
        }
        if (bossFightBgm != null)
        {
            bossFightBgm.Stop();
        }
        if (commonFightBgm != null)
        {
            commonFightBgm.Play();
        }
    }

    public void PlayBossFightBgm()
    {
        if (!isBgmOn)
            return;
        if (mainDungeonBgm != null)
        {
            mainDungeonBgm.Stop();
        }
        if (commonFightBgm != null)
        {
            commonFightBgm.Stop();
        }
        if (bossFightBgm != null)
        {
            bossFightBgm.Play();
        }
    }
}
