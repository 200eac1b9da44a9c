/// <summary>
/// Gift record that stores its id, times, dropId and info as strings, with an integer level.
/// </summary>
public struct ChargeGiftData
{
	public string id;
	public string startTime;
	public string endTime;
	public int level;
	public string dropId;
	public string info;
}
