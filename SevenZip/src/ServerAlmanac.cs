/*
 * Keeps one shared record of the almanac entries the server reports, in separate string lists per
 * category, and passes server events on to subscribers. Init must run before CheckAlmanac, because
 * Init creates the lists that CheckAlmanac appends to. CheckAlmanac reads a notification map keyed
 * by category and raises serverNewAlmanacCallBack once for each id. Award sends a request, and
 * AwardHandler decodes the reply and passes it to serverAwardOKCallBack.
 */
using System.Collections.Generic;

public class ServerAlmanac
{
    public List<string> almanac_card;

    public List<string> almanac_equipment;

    public List<string> almanac_skill;

    public List<string> almanac_combine;

    public delegate void ServerNewAlmanacCallBack(AlmanacType type, string id);

    public delegate void ServerAwardOKCallBack(string almanacId, AlmanacAwardFeedBack feed);

    private static ServerAlmanac instance;

    public AlmanacLoginCtrl almanac;

    private static Dictionary<string, int> ov;

    public event ServerNewAlmanacCallBack serverNewAlmanacCallBack;

    public event ServerAwardOKCallBack serverAwardOKCallBack;

    public static ServerAlmanac Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerAlmanac();
            }
            return instance;
        }
    }

    private ServerAlmanac()
    {
    }

    public void CheckAlmanac(Dictionary<string, string[]> _almanac_notify)
    {
        // A null or empty map returns before any list is touched, so this case is harmless even
        // before Init.
        if (_almanac_notify == null || _almanac_notify.Keys.Count == 0)
        {
            return;
        }

        foreach (string key in _almanac_notify.Keys)
        {
            // Only "card", "skill" and "equipment" are handled, and other keys are skipped;
            // almanac_combine is never filled here. For example, {"card": ["a","b"]} appends two
            // ids and raises the event twice.
            switch (key)
            {
                case "card":
                    foreach (string almanacId in _almanac_notify[key])
                    {
                        almanac_card.Add(almanacId);
                        if (serverNewAlmanacCallBack != null)
                            serverNewAlmanacCallBack(AlmanacType.CARD, almanacId);
                    }
                    break;
                case "skill":
                    foreach (string almanacId in _almanac_notify[key])
                    {
                        almanac_skill.Add(almanacId);
                        if (serverNewAlmanacCallBack != null)
                            serverNewAlmanacCallBack(AlmanacType.SKILL, almanacId);
                    }
                    break;
                case "equipment":
                    foreach (string almanacId in _almanac_notify[key])
                    {
                        almanac_equipment.Add(almanacId);
                        if (serverNewAlmanacCallBack != null)
                            serverNewAlmanacCallBack(AlmanacType.EQUIPMENT, almanacId);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Replaces all four lists with new empty ones, so calling it again drops any earlier entries.
    /// </summary>
    public void Init(AlmanacLoginCtrl ctrl)
    {
        almanac = ctrl;

        almanac_card = new List<string>();
        almanac_equipment = new List<string>();
        almanac_skill = new List<string>();
        almanac_combine = new List<string>();
    }

    public void Award(string id)
    {
        ServerHelper.Instance.AlmanacGetAward(id, AwardHandler);
    }

    public void AwardHandler(Response res)
    {
        AlmanacAwardFeedBack feed = JsonUtil.DeserializeObject<AlmanacAwardFeedBack>(res.value);

        // The id comes from the first element of res.args, not from the decoded body, and the cast
        // expects it to be a string.
        string almanacId = (string)res.args[0];

        if (serverAwardOKCallBack != null)
            serverAwardOKCallBack(almanacId, feed);
    }
}
