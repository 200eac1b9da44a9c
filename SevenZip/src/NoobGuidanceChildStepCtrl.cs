using UnityEngine;

/// <summary>
/// Inspector data for one tutorial step, read by NoobGuidanceChildCtrl.
/// </summary>
public class NoobGuidanceChildStepCtrl : MonoBehaviour
{
    public bool isDialogueShow;//是否显示对话框
    public bool isBtBreakShow;//是否显示对话框的中断遮罩
    public GameObject DialoguePos;//对话框出现的位置
    public string DialogueId;//对话框ID

    public bool isClickBtShow;//是否显示可点击的按钮
    public string Bt_Name;//点击按钮携带的信息
    public string ClickBtMessage;//点击按钮后得到的信息
    public GameObject jiantou;//箭头
    /// <summary>
    /// Side of the copied button the arrow is placed on.
    /// </summary>
    public JianTouDir dir;

    public Vector3 jiantouOffset = Vector3.zero;//箭头偏移量
}
