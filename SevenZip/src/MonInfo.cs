using UnityEngine;

/// <summary>
/// A fighter's bar over its head: name, hp and the two enhance levels; it follows LockTarget on the
/// screen.
/// </summary>
public class MonInfo : MonoBehaviour
{
    public Transform LockTarget;
    public UILabel NameStr;
    public UISlider HpBar;
    public UILabel HpStr;
    public UILabel EnhanceStr;
    private int MaxHp = 1;

    void LateUpdate()
    {
        if (LockTarget != null && HxSingleMono<UIProjecter>.Ins != null)
        {
            transform.position = HxSingleMono<UIProjecter>.Ins.Calculate(LockTarget);
        }
    }

    public void Reset(int maxHp)
    {
        MaxHp = Mathf.Max(1, maxHp);
        RefrashHp(maxHp);
    }

    public void RefrashHp(int hp)
    {
        HpBar.sliderValue = Mathf.Clamp01((float)hp / MaxHp);
        HpStr.text = hp + "/" + MaxHp;
    }

    public void RefrashEnhance(int pe, int pi)
    {
        EnhanceStr.text = pe + "/" + pi;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Offline()
    {
        gameObject.SetActive(false);
    }
}
