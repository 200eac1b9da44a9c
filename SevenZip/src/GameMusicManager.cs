/*
 * Keeps two mute flags, restores them from PlayerPrefs in Awake and writes each back as 1 or 0
 * when it is set. Only the background flag acts: it sets the global AudioListener.volume, which
 * silences all audio, not just music. The fight flag is only stored and exposed. StopAllMusic and
 * OpenAllMusic toggle this object's AudioSource without touching either flag.
 */
using UnityEngine;

public class GameMusicManager : MonoBehaviour
{
    public static GameMusicManager ins;

    bool bgIsMute = false;
    bool fightAudioIsMute = false;


    string gameBGAudioName = "BGMusicIsMute";
    string gameFightAudioName = "FightMusicIsMute";
    /// <summary>
    /// 背景音乐是否可以播放
    /// </summary>
    public bool BGIsMute
    {
        get { return bgIsMute; }
    }
    /// <summary>
    /// 战斗音乐是否可以播放
    /// </summary>
    public bool FightAudioIsMute
    {
        get { return fightAudioIsMute; }
    }


    void Awake()
    {
        ins = this;
        if (PlayerPrefs.GetInt(gameBGAudioName, 0).Equals(0))
        {
            bgIsMute = false;
        }
        else
        {
            bgIsMute = true;
        }
        // Any nonzero stored value, such as 2, counts as muted, and a missing key defaults to 0,
        // meaning unmuted.
        fightAudioIsMute = !PlayerPrefs.GetInt(gameFightAudioName, 0).Equals(0);
        AudioListener.volume = bgIsMute ? 0 : 1;
    }

    /// <summary>
    /// 设置背景音乐是否播放。true: 不播放背景音乐。false: 播放背景音乐
    /// </summary>
    /// <param name="muteValue"></param>
    public void SetBGAudioState(bool muteValue)
    {
        bgIsMute = muteValue;
        AudioListener.volume = bgIsMute ? 0 : 1;
        PlayerPrefs.SetInt(gameBGAudioName, bgIsMute ? 1 : 0);
    }
    /// <summary>
    /// 设置战斗音乐是否播放。true: 不播放战斗音乐。false: 播放战斗音乐
    /// </summary>
    /// <param name="muteValue"></param>
    public void SetFightAudioState(bool muteValue)
    {
        fightAudioIsMute = muteValue;
        int valueInt = fightAudioIsMute ? 1 : 0;
        PlayerPrefs.SetInt(gameFightAudioName, valueInt);
    }



    public void StopAllMusic()
    {
        // Disabling the component stops its playback, while the mute flags and PlayerPrefs stay as
        // they were.
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    public void OpenAllMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
    }
}
