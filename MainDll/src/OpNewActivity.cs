/// <summary>
/// One activity configuration entry: start and end time strings, level, drop id and info.
/// </summary>
public class OpNewActivity {
	public string id;
	public string startTime;
	public string endTime;
	public int level;
	public string dropId;
	public string info;
}
