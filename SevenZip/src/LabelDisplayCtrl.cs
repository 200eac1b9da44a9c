using UnityEngine;

/// <summary>
/// One tab title: shows the checked or the unchecked look and tints its label to match.
/// </summary>
public class LabelDisplayCtrl : MonoBehaviour
{
    public UILabel label;
    public GameObject checkedObj;		// 选中状态
    public GameObject uncheckedObj;		// 未选中状态
    public Color checkedColor = Color.white;
    public Color uncheckedColor = Color.gray;

    public void SetisChecked(bool check)
    {
        if (checkedObj != null)
            checkedObj.SetActive(check);
        if (uncheckedObj != null)
            uncheckedObj.SetActive(!check);
        if (label != null)
            label.color = check ? checkedColor : uncheckedColor;
    }
}
