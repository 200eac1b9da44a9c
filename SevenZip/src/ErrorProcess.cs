/// <summary>
/// Lazily created singleton that passes a GameErrorType to the shared message box through
/// OpenAndInitCai.
/// </summary>
public class ErrorProcess
{
	private static ErrorProcess instance;

	public static ErrorProcess Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ErrorProcess();
			}
			return instance;
		}
	}

	private ErrorProcess()
	{
	}

	public void CheckError(GameErrorType error)
	{
		GameUI_MessageBox.g_messageBox.OpenAndInitCai(error);
	}
}
