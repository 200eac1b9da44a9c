using UnityEngine;

/// <summary>
/// Game User Interface中国页面管理类
/// </summary>
public class GameUIManager : MonoBehaviour 
{
	
	/// <summary> the instance </summary>
	private static GameUIManager instance = null;

    /// <summary> GameType</summary>
	public GameUIType nowType = GameUIType.NONE;
    public Texture defaultIcon;
    
    /// <summary> the Game UI manager instance </summary>
    public static GameUIManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// The instance is set in Start, so Instance is null for code that reads it during Awake.
    /// </summary>
    private void Start() 
	{
        instance = this;
        Init();
    }

    private void Update() 
	{
	}
    #region 初始化及过度动画
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        InitCallBack();
    }
    /// <summary>
    /// 初始化Callback
    /// </summary>
    void InitCallBack()
    {
        // This is never unsubscribed, so the handler stays on InitData after this object is
        // destroyed.
        InitData.Instance.configOKCallBack += ClientConfigInitOkCallBack;
    }

    /// <summary>
    /// 客户端初始化
    /// </summary>
    void ClientConfigInitOkCallBack()
    {
        // Once the client config is ready, the Title scene is loaded.
        Application.LoadLevel("Title");
    }
    /// <summary>
    /// 客户端配置初始化失败
    /// </summary>
    void ClientConfigInitErrorCallBack()
    {
    }
    #endregion
}
