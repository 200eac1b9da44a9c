using UnityEngine;

/// <summary>
/// Game User Interface类
/// 所有页面的基类(主要负责数据和方法定义)
/// </summary>
public class GameUI : MonoBehaviour
{
    /// <summary>
    /// 类型
    /// </summary>
	public GameUIType type;

    /// <summary>
    /// 当前页面是否被打开
    /// </summary>
	public bool beOpen = false;

    //回调相关..

    public delegate void UICloseCallBack();
    /// <summary>此页面关闭时触发</summary>
    public event UICloseCallBack uiCloseCallBack;

    /// <summary>
    /// 打开此UI界面的动画效果
    /// </summary>
	public TweenScale mainBG;
	
	/// <summary> 控制面板 </summary>
	public GameObject uiCtrl;
	
	/// <summary> 页面出现时间 </summary>
	public float ctrlAppearTime;
	
    /// <summary>
    /// 打开该类型所有UI方法
    /// </summary>
    /// <param name="_type">类型</param>
	public virtual void OpenUI(GameUIType _type)
	{
		type=_type;
        // Subclasses that override OpenUI without calling base never reach InitCallBack from here.
        InitCallBack();
	}
    /// <summary>
    /// 关闭页面
    /// </summary>
    /// <param name="type"></param>
	public virtual void CloseUI(GameUIType type)
	{
        // Fires only when a subclass calls base.CloseUI.
        if (uiCloseCallBack != null)
        {
            uiCloseCallBack();
        }
    }
    /// <summary>
    /// 隐藏层并未关闭
    /// </summary>
    public virtual void HideUI()
    {
    }
    /// <summary>
    /// 开启动画
    /// </summary>
    public virtual void AppearUI()
    {
    }
    /// <summary>
    /// 刷新该UI
    /// </summary>
    public virtual void RefeashUI()
    {

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
    }
    /// <summary>
    /// 归并回调事件
    /// </summary>
    public virtual void InitCallBack()
    {
    }
    /// <summary>
    /// 移除回调事件
    /// </summary>
    public virtual void UnitCallBack()
    {

    }
    /// <summary>
    /// 升级、进化后刷新ui
    /// </summary>
    public virtual void BackToSelf()
    {

    }

    /// <summary>
    /// Private, so a subclass declaring its own OnDestroy hides this one and it does not run for
    /// that subclass.
    /// </summary>
    private void OnDestroy()
    {
        UnitCallBack();
        // Unloading is asynchronous and runs on every screen destroy.
        Resources.UnloadUnusedAssets();
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.NONE;
        }
    }

	/// <summary>
	/// 播放UI界面的出现动画
	/// </summary>
	public virtual void PlayerUIAnimation(){
		if(this.mainBG != null)
		{
			this.mainBG.Reset();
			this.mainBG.Play(true);
		}
		// The controls appear ctrlAppearTime seconds after the intro starts, whether or not mainBG
		// is set.
		Invoke("UICtrlShow" , ctrlAppearTime);
		
	}
	
	public virtual void UICtrlShow()
	{
		if(uiCtrl != null)
		{
			uiCtrl.SetActive(true);
		}

        GameUI_CallBack.Instance.GameUIOpen();
	}
}
