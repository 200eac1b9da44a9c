/// <summary>
/// JSON shapes for private mail: a per-contact record with profile fields and a message array, one
/// message, a pushed new-mail payload, and a delete reply with the mail id.
/// </summary>
public class ServerMailCtrl
{
	public int last_login;

	public string name;

	public int level;

	public string avatar_id;

	public string sex;

    public ServerMailContextCtrl[] mail;
}

public class ServerMailContextCtrl
{

    public string mail;

    public string id;

    public string roleid;

    public int send_time;
}

public class ServerSendMailFeedBack
{
    public string name;

    public int level;

    public string roleid;

    public string sex;

    public ServerMailContextCtrl new_mail;

    public string avatar_id;
}

public class ServerDeleteOneMailFeedBack : ServerFeedBackBase
{
    public string mailid;
}
