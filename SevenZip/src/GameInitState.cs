public enum GameInitState
{
	/// <summary>
	/// The members are listed in the order initialisation goes through, and values are implicit
	/// from None at 0 to InitGameData at 6.
	/// </summary>
	None,
	
	//配置表MD5完整性验证
	CheckConfigMD5,
	CheckConfigMD5Over,
	
	//初始化客户端 用数据
	InitClient,
	
	//初始化游戏设定
	InitGame,
	
	//从服务端拉取用数数据 
	InitGameData
}
