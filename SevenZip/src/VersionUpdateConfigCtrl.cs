/// <summary>
/// One platform's entry in gameVersionConfig.txt: the lowest version still allowed, the newest
/// version, the message shown when updating and where the new build is downloaded.
/// </summary>
public class VersionUpdateConfigCtrl
{
	public string lowVersion;
	public string newVersion;
	public string showMsg;
	public string downUrl;
}
