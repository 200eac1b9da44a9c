using UnityEngine;

/// <summary>
/// The boss warning of BossShow: the boss's name and icon, then the alert.
/// </summary>
public class BossComming : HxSingleMono<BossComming>
{
    public GameObject TRoot;
    public GameObject AlertRoot;
    public UILabel BossName;
    public UITexture BossIcon;

    public void InitBossInfo(Ghost boss)
    {
        BossName.text = boss.Name;
        BossIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(boss.Base.icon);
    }

    public void Open()
    {
        TRoot.SetActive(true);
        AlertRoot.SetActive(false);
    }

    public void StartAlert()
    {
        AlertRoot.SetActive(true);
    }

    public void Close()
    {
        AlertRoot.SetActive(false);
        TRoot.SetActive(false);
    }
}
