using UnityEngine;

/// <summary>
/// The battle music: Play loops the named clip (Path + name) on this object's audio source.
/// </summary>
public class BGM : HxSingleMono<BGM>
{
    public string Path = "Hry/Sound/BGM/";

    public void Play(string name)
    {
        audio.clip = Resources.Load(Path + name) as AudioClip;
        audio.loop = true;
        audio.Play();
    }
}
