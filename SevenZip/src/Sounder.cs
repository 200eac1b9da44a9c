/*
 * Plays sound effects by clip or by name. A name is looked up in CLIP first, then loaded from
 * Resources under PathOther, falling back to a clip named NONE there.
 */
using UnityEngine;

public class Sounder : HxSingleMono<Sounder>
{

    public HxQueue<AudioClip> CLIP=new HxQueue<AudioClip>();


    string PathOther="Hry/Sound/Battle/";

    

    public void Play(AudioSource Source,string ClipName)
    {
        // Assigning the clip replaces whatever the source was playing, unlike the PlayOneShot
        // overload, which layers clips.
        Source.clip=GetOtherSound(ClipName);
        Source.Play();
    }

    public void Play(AudioSource Source,AudioClip clip)
    {
        Source.PlayOneShot(clip);
    }

    AudioClip GetOtherSound(string SoundStr)
    {
        AudioClip TargetClip=CLIP[SoundStr];

        if (TargetClip == null)
        {
            TargetClip=Resources.Load(PathOther+SoundStr) as AudioClip;
            if (TargetClip == null)
            {
                TargetClip=Resources.Load(PathOther+"NONE") as AudioClip;
            }
        }

        return TargetClip;
    }
}
