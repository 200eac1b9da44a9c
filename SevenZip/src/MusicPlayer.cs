/*
 * Background music component: on Start it assigns the BGM clip and plays it when AutoPlay is set,
 * and Close stops playback.
 */
using UnityEngine;

/// <summary>
/// 播放背景音樂
/// </summary>
public class MusicPlayer : HxSingleMono<MusicPlayer>
{
    public bool AutoPlay;
    public AudioClip BGM;
    public AudioSource Main;

    void Start()
    {
		if (AutoPlay)
		{
			Main.clip=BGM;
			Main.Play();
		}
    }

    public void Close()
    {
        Main.Stop();
    }
  

    void Update()
    {

    }
}
