/// <summary>
/// Short-lived key-and-gems pair that ClientVipData sorts to order its product keys.
/// </summary>
public class ClientStoreTemp
{
	public string key;

	public int gems;
}
