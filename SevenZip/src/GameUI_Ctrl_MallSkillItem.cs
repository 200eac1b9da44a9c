using UnityEngine;

/// <summary>
/// Display cell for one mall skill entry, wired through inspector references.
/// </summary>
public class GameUI_Ctrl_MallSkillItem : MonoBehaviour
{
    /// <summary>
    /// 背景框
    /// </summary>
    public UITexture bgTex;
    /// <summary>
    /// 按钮事件信息
    /// </summary>
    public UIButtonMessage btMsg;
    /// <summary>
    /// 剩余数量
    /// </summary>
    public UILabel leftCountLabel;

    /// <summary>
    /// Only the background texture reference is dropped; the button and label references stay set.
    /// </summary>
    public void Release()
    {
        bgTex = null;
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
