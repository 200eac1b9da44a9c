using UnityEngine;

/// <summary>
/// Numbers that pop over a fighter's head for a second: damage, heals.
/// </summary>
public class WordLayer : HxSingleMono<WordLayer>
{
    public GameObject pWord;
    public Color DamageColor = Color.red;
    public Color HealColor = Color.green;
    public float LifeTime = 1f;

    /// <summary>
    /// Numerical carries no value of its own, so there is nothing to show.
    /// </summary>
    public void CheckNumerical(Transform anchor, Numerical value)
    {
    }

    public void ShowDamage(Transform anchor, DAMAGE damage)
    {
        string text = damage.type == DAMAGE.TYPE.Dodge ? "Miss" : "-" + Mathf.RoundToInt(damage.Value);
        Show(anchor, text, DamageColor);
    }

    public void ShowHeal(Transform anchor, HEAL heal)
    {
        Show(anchor, "+" + Mathf.RoundToInt(heal.Value), HealColor);
    }

    void Show(Transform anchor, string text, Color color)
    {
        GameObject go = Instantiate(pWord) as GameObject;
        go.transform.parent = transform;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        label.color = color;
        if (HxSingleMono<UIProjecter>.Ins != null)
        {
            go.transform.position = HxSingleMono<UIProjecter>.Ins.Calculate(anchor);
        }
        Destroy(go, LifeTime);
    }
}
