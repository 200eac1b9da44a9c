using UnityEngine;

/// <summary>
/// Shared HxSingleton holder for a sound source and a music source; both methods only store the
/// given AudioSource, and neither starts playback.
/// </summary>
public class SNDSystem : HxSingleton<SNDSystem> {
    public AudioSource SNDSrc;
    public AudioSource BGMSrc;

    public void PlaySound(ref AudioSource Src)
    {
        SNDSrc = Src;
    }

    public void ChangeBGM(ref AudioSource Src)
    {
        BGMSrc = Src;
    }

}
